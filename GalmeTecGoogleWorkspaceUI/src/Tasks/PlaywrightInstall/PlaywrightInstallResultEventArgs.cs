/*
 * Reports whether a Playwright install succeeded, plus an error message, as a plain flag instead
 * of an operation status.
 */
namespace GalmeTec.GoogleWorkspace.UI.Tasks.PlaywrightInstall
{
    public class PlaywrightInstallResultEventArgs : EventArgs
    {
        public bool Success { get; }
        public string ErrorMessage { get; }

        public PlaywrightInstallResultEventArgs(bool success, string errorMessage)
        {
            Success = success;
            ErrorMessage = errorMessage;
        }
    }
}
