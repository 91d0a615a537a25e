/*
 * Progress report made of a percentage and optional text; HasMessage treats null and empty text
 * alike.
 */
using System;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading
{
    public class ProgressInfo : EventArgs
    {
        /// <summary>
        /// Not clamped; any int is stored as given.
        /// </summary>
        public int Percentage { get; set; }
        public string Message { get; set; }

        public ProgressInfo(int percentage)
        {
            this.Percentage = percentage;
        }

        public ProgressInfo(int percentage, string message)
        {
            this.Percentage = percentage;
            this.Message = message;
        }

        public bool HasMessage()
        {
            return !string.IsNullOrEmpty(Message);
        }
    }
}
