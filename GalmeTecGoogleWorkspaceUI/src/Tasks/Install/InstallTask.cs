using GalmeTec.GoogleWorkspace.Pages;
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.UI.Tasks.Install
{
    /// <summary>
    /// Adds the GalmeTec host, the compliance rule that routes unsigned mail to it, and the SMTP
    /// relay rule that accepts the signed mail back from the region's address.
    /// </summary>
    public class InstallTask : AdminConsoleTask
    {
        private readonly InstallParameters _parameters;

        public InstallTask(GoogleWorkspaceConfiguration configuration, InstallParameters parameters)
            : base(configuration)
        {
            _parameters = parameters;
        }

        protected override (string Message, Func<Task> Run)[] GetSteps(IPage page, GoogleWorkspaceConfiguration configuration)
        {
            var region = _parameters.Region;
            // The compliance rule routes to the host, so the host is created first.
            return
            [
                ("Signing in to the Google Workspace Admin Console...", () => new LoginPage(page, configuration).Login()),
                ($"Adding the GalmeTec host for {region.Code}...", () => new CreateHostPage(page, configuration).CreateHost(region.Code)),
                ("Adding the compliance rule...", () => new CreateCompliancePage(page, configuration).CreateComplianceRule()),
                ($"Adding the SMTP relay rule for {region.IP}...", () => new CreateSmtpRelayPage(page, configuration).Define(region.IP))
            ];
        }

        protected override OperationResultEventArgs CreateResult(OperationStatus status, string errorMessage)
        {
            return new InstallResultEventArgs(status, errorMessage);
        }
    }
}
