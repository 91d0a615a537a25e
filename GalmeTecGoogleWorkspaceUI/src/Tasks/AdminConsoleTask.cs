using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using Microsoft.Playwright;

namespace GalmeTec.GoogleWorkspace.UI.Tasks
{
    /// <summary>
    /// The frame that install and removal share: Chromium opened on the Admin Console, a progress
    /// message before each step, and the outcome as an OperationStatus.
    /// </summary>
    public abstract class AdminConsoleTask : InternalTask
    {
        private readonly GoogleWorkspaceConfiguration _configuration;

        protected AdminConsoleTask(GoogleWorkspaceConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// The Admin Console steps in the order they run, each with the message shown while it runs.
        /// </summary>
        protected abstract (string Message, Func<Task> Run)[] GetSteps(IPage page, GoogleWorkspaceConfiguration configuration);

        protected abstract OperationResultEventArgs CreateResult(OperationStatus status, string errorMessage);

        protected override async Task RunInternal(CancellationToken cancel)
        {
            using var playwright = await Playwright.CreateAsync();
            // The browser has a window, so that with AutoLogin off the user signs in there by hand.
            await using var browser = await playwright.Chromium.LaunchAsync(new() { Headless = false });
            var page = await browser.NewPageAsync();
            await page.GotoAsync(_configuration.Url);

            var steps = GetSteps(page, _configuration);
            for (var i = 0; i < steps.Length; i++)
            {
                // Cancel is honoured between steps only, so no Admin Console form is left half done.
                if (cancel.IsCancellationRequested)
                    return;

                Status.ReportProgress(new ProgressInfo(i * 100 / steps.Length, steps[i].Message));
                await steps[i].Run();
            }
        }

        protected override void OnSuccess()
        {
            Status.Complete(CreateResult(OperationStatus.Success, null));
        }

        protected override void OnCanceled()
        {
            Status.Complete(CreateResult(OperationStatus.Cancelled, null));
        }

        protected override void OnError(Exception ex)
        {
            Status.Complete(CreateResult(OperationStatus.Failure, ex.Message));
        }
    }
}
