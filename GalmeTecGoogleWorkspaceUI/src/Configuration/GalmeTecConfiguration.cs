/*
 * Settings holder for three URLs under the section name in ConfigKey; the regions downloader reads
 * RegionsUrl.
 */
namespace GalmeTec.GoogleWorkspace.UI.Configuration
{
    public class GalmeTecConfiguration
    {
        public const string ConfigKey = "GalmeTecConfiguration";
        public string RegionsUrl { get; set; }
        public string PortalUrl { get; set; }
        public string KBHowToConfigureGoogleWorkspaceUrl { get; set; }
    }
}
