using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using System.Diagnostics;

namespace GalmeTec.GoogleWorkspace.UI.Tasks.PlaywrightInstall
{
    /// <summary>
    /// Installs the browser that the wizards drive by running this program with "install" in a
    /// process of its own, since that command's console handling is made for one.
    /// </summary>
    public class PlaywrightInstallTask : InternalTask
    {
        private int _exitCode;

        protected override Task RunInternal(CancellationToken cancel)
        {
            Status.ReportProgress(new ProgressInfo(0, "Installing the browser for the Google Workspace Admin Console..."));

            // The assembly that holds Program, also when a test runs this task.
            using var process = Process.Start(new ProcessStartInfo(typeof(Program).Assembly.Location, "install")
            {
                UseShellExecute = false
            });
            process.WaitForExit();
            _exitCode = process.ExitCode;

            return Task.CompletedTask;
        }

        protected override void OnSuccess()
        {
            Status.Complete(_exitCode == 0
                ? new PlaywrightInstallResultEventArgs(true, null)
                : new PlaywrightInstallResultEventArgs(false, $"The browser install failed with exit code {_exitCode}."));
        }

        protected override void OnCanceled()
        {
            Status.Complete(new PlaywrightInstallResultEventArgs(false, "The browser install was cancelled."));
        }

        protected override void OnError(Exception ex)
        {
            Status.Complete(new PlaywrightInstallResultEventArgs(false, "The browser install failed: " + ex.Message));
        }
    }
}
