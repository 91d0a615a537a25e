/*
 * Describes selectable regions and fetches their list as JSON from the configured RegionsUrl. HTTP
 * request failures are retried; if the download still fails, a ShowMessage is published on the bus
 * and null is returned instead of an exception, so callers must handle a null result.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Messages;
using Microsoft.Extensions.Configuration;
using Polly;

namespace GalmeTec.GoogleWorkspace.UI.Configuration
{
    public class GalmeTecRegion
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string IP { get; set; }
        public bool Enabled { get; set; }

        public GalmeTecRegion()
        {
            // Regions default to enabled, so a JSON entry without an Enabled value stays
            // selectable.
            Enabled = true;
        }
        
        public override string ToString()
        {
            return $"{Code}, {IP}, Enabled={Enabled}, {Description}";
        }
    }

    public class GalmeTecRegionsConfiguration
    {
        public List<GalmeTecRegion> Regions { get; set; }
    }

    public class GalmeTecRegionsDownloader
    {
        private readonly GalmeTecConfiguration _config;
        private readonly IMessageBus _bus;
            
        /// <summary>
        /// Retries only HttpRequestException, up to five more attempts with a fixed half-second
        /// pause, so a lasting failure waits about 2.5 seconds before the last exception escapes.
        /// </summary>
        private readonly Polly.Retry.AsyncRetryPolicy _retry = Policy
            .Handle<HttpRequestException>()
            .WaitAndRetryAsync(5,
                i => TimeSpan.FromSeconds(0.5));

        public GalmeTecRegionsDownloader(GalmeTecConfiguration config, IMessageBus bus)
        {
            _config = config;
            _bus = bus;
        }

        public async Task<GalmeTecRegionsConfiguration> Download()
        {
            using var client = new HttpClient();

            try
            {
                return await _retry.ExecuteAsync(async () => await client.GetFromJsonAsync<GalmeTecRegionsConfiguration>(_config.RegionsUrl));
            }
            catch (Exception e)
            {
                // Other errors, such as malformed JSON, are not retried and land here at once;
                // every failure becomes a user message and a null result.
                _bus.Publish(new ShowMessage("Unable to download available regions: " + e.Message));
                
                return null;
            }
        }
    }
}
