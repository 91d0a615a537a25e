using GalmeTec.GoogleWorkspace.Pages;
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.UI.Tasks.Remove
{
    /// <summary>
    /// Takes out what install set up; each page skips what is already gone, so removal may repeat.
    /// </summary>
    public class RemoveTask : AdminConsoleTask
    {
        public RemoveTask(GoogleWorkspaceConfiguration configuration, RemoveParameters parameters)
            : base(configuration)
        {
        }

        protected override (string Message, Func<Task> Run)[] GetSteps(IPage page, GoogleWorkspaceConfiguration configuration)
        {
            // The compliance rule routes to the host, so it goes before the host.
            return
            [
                ("Signing in to the Google Workspace Admin Console...", () => new LoginPage(page, configuration).Login()),
                ("Removing the compliance rule...", () => new RemoveCompliancePage(page, configuration).RemoveComplianceRule()),
                ("Removing the SMTP relay rule...", () => new RemoveSmtpRelayPage(page, configuration).RemoveSmtpRelay()),
                ("Removing the GalmeTec host...", () => new RemoveHostPage(page, configuration).RemoveHost())
            ];
        }

        protected override OperationResultEventArgs CreateResult(OperationStatus status, string errorMessage)
        {
            return new RemoveResultEventArgs(status, errorMessage);
        }
    }
}
