/*
 * Drives each job end to end and waits on small view classes that turn the presenter's final step,
 * or the start page's Enable call, into an awaitable task. xUnit builds a new instance for each
 * test, so every test gets its own server, bus and scheduler, and Dispose stops that server. Each
 * wait goes through Within, which fails the test after Timeout instead of letting a stuck wizard
 * hang the run.
 */
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Tasks;
using GalmeTec.GoogleWorkspace.UI.Tasks.Install;
using GalmeTec.GoogleWorkspace.UI.Tasks.Remove;
using GalmeTec.GoogleWorkspace.UI.Views;
using GalmeTec.GoogleWorkspace.UI.Views.Install;
using GalmeTec.GoogleWorkspace.UI.Views.Remove;
using GalmeTec.GoogleWorkspace.UI.Views.Shell;
using Xunit;
using InstallStep = GalmeTec.GoogleWorkspace.UI.Views.Install.WizardStep;
using RemoveStep = GalmeTec.GoogleWorkspace.UI.Views.Remove.WizardStep;

namespace GalmeTec.GoogleWorkspace.Tests;

/// <summary>
/// Each job through the program's own presenters, bus, scheduler, tasks and pages, against the
/// Admin Console stand-in; only the views are the tests' own.
/// </summary>
public sealed class JobsTests : IDisposable
{
    /// <summary>
    /// The span Within allows for a wizard or the start page to finish.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Started per test instance, so no test sees the pages another test changed.
    /// </summary>
    private readonly AdminConsole _console = new AdminConsole();
    private readonly MessageBus _bus = new MessageBus();
    private readonly Scheduler _scheduler = new Scheduler();

    public void Dispose() => _console.Dispose();

    [Fact]
    public async Task Install_sets_up_the_host_and_both_rules()
    {
        Assert.Equal(InstallStep.FinishedSuccess, await Install());

        Assert.Contains("smtp-eu.galmetec.example", _console.Page("/hosts"));
        Assert.Contains(EFNames.RouteToGalmeTec, _console.Page("/compliance"));
        Assert.Contains("192.0.2.10", _console.Page("/relay"));
    }

    [Fact]
    public async Task Remove_takes_out_what_install_made_and_may_repeat()
    {
        // Install runs first so that removal has a host and both rules to take out.
        await Install();
        // Built on the same bus only to read CanClose: it must refuse while removal runs and allow
        // closing once it ends.
        var shell = new MainWindowPresenter(new MainWindowView(), null, _bus);

        var view = new RemoveView();
        new RemoveWizardPresenter(view, _bus, _scheduler, _console.GoogleWorkspace).Load();
        // One Next is enough because a new remove state goes straight to InProgress, as RulesTests
        // checks.
        _bus.Publish<GoNext>();
        Assert.False(shell.CanClose());
        Assert.Equal(RemoveStep.FinishedSuccess, await Within(view.Finished));
        Assert.True(shell.CanClose());

        Assert.DoesNotContain("GalmeTec", _console.Page("/hosts"));
        Assert.DoesNotContain(EFNames.RouteToGalmeTec, _console.Page("/compliance"));
        Assert.DoesNotContain(EFNames.RouteFromGalmeTec, _console.Page("/relay"));

        // A second removal on a console that is already clean must still succeed, since each page
        // skips what is gone.
        var again = new RemoveView();
        new RemoveWizardPresenter(again, _bus, _scheduler, _console.GoogleWorkspace).Load();
        _bus.Publish<GoNext>();
        Assert.Equal(RemoveStep.FinishedSuccess, await Within(again.Finished));
    }

    [Fact]
    public async Task Start_page_is_enabled_once_the_browser_is_installed()
    {
        var messages = new List<string>();
        _bus.Subscribe<ShowMessage>(x => messages.AddRange(x.Messages));
        var view = new StartView();

        new WizardStartPresenter(view, _bus, _scheduler, _console.GalmeTec).Load();

        // The assertion message joins every ShowMessage line, so a failure shows what the
        // presenter reported.
        Assert.True(await Within(view.Enabled), string.Join("|", messages));
        // WasEnabledBefore starts true and only Disable clears it, so false proves the view was
        // disabled before Enable.
        Assert.False(view.WasEnabledBefore);
        Assert.NotEmpty(messages);
    }

    [Fact]
    public async Task Regions_come_from_the_service_or_a_message_says_why_not()
    {
        var regions = await new GalmeTecRegionsDownloader(_console.GalmeTec, _bus).Download();
        // The server's regions list holds exactly these three codes in this order.
        Assert.Equal(new[] { "EU", "US", "AP" }, regions.Regions.Select(x => x.Code));

        var messages = new List<string>();
        // Subscribed after the first download, so only the failing call's message is counted.
        _bus.Subscribe<ShowMessage>(x => messages.AddRange(x.Messages));
        // Nothing listens on loopback port 1, so the download fails, returns null and publishes
        // exactly one message.
        var nowhere = new GalmeTecConfiguration { RegionsUrl = "http://127.0.0.1:1/regions.json" };
        Assert.Null(await new GalmeTecRegionsDownloader(nowhere, _bus).Download());
        Assert.StartsWith("Unable to download available regions: ", Assert.Single(messages));
    }

    [Fact]
    public async Task Task_reports_a_failing_step_and_a_cancel()
    {
        var unreachable = new GoogleWorkspaceConfiguration { Url = "http://127.0.0.1:1/" };
        // Navigation to port 1 fails in RunInternal before GetSteps runs, so a null Region is
        // never read; OnError reports Failure with the exception's message.
        var failed = await Outcome(new InstallTask(unreachable, new InstallParameters()));
        Assert.Equal(OperationStatus.Failure, failed.Status);
        Assert.NotEmpty(failed.ErrorMessage);

        // GetSteps builds its messages from region.Code as soon as it is called, so Region must
        // not be null even though no step runs after the early cancel.
        var task = new InstallTask(_console.GoogleWorkspace, new InstallParameters { Region = new GalmeTecRegion() });
        task.Cancel();
        Assert.Equal(OperationStatus.Cancelled, (await Outcome(task)).Status);
        // The cancel is seen before the first step, so no host reaches the console.
        Assert.DoesNotContain("GalmeTec", _console.Page("/hosts"));

        // Throws from the token instead of returning, so the test expects InternalTask itself to
        // turn OperationCanceledException into OnCanceled.
        var honouring = new TokenTask();
        honouring.Cancel();
        await honouring.Run();
        Assert.Equal(OperationStatus.Cancelled, honouring.Outcome);
    }

    private async Task<InstallStep> Install()
    {
        var view = new InstallView();
        var presenter = new InstallWizardPresenter(view, _bus, _scheduler,
            new GalmeTecRegionsDownloader(_console.GalmeTec, _bus), _console.GalmeTec, _console.GoogleWorkspace);
        // Awaited because loading downloads the regions that the view's Gather then picks from.
        await presenter.Load();
        // The install wizard needs two Next presses before its task runs, one more than removal.
        _bus.Publish<GoNext>();
        _bus.Publish<GoNext>();
        return await Within(view.Finished);
    }

    private static async Task<T> Within<T>(Task<T> task)
    {
        // WhenAny returns whichever finishes first; if the delay wins, Assert.Same fails.
        // Otherwise the second await returns the finished value at once or rethrows its exception.
        Assert.Same(task, await Task.WhenAny(task, Task.Delay(Timeout)));
        return await task;
    }

    private static async Task<OperationResultEventArgs> Outcome(InternalTask task)
    {
        OperationResultEventArgs result = null;
        // Subscribed before Run so the Completed event is not missed; result stays null if it
        // never fires.
        task.Status.Completed += (_, e) => result = (OperationResultEventArgs) e;
        await task.Run();
        return result;
    }

    private class TokenTask : InternalTask
    {
        public OperationStatus? Outcome { get; private set; }

        protected override Task RunInternal(CancellationToken cancel)
        {
            cancel.ThrowIfCancellationRequested();
            return Task.CompletedTask;
        }

        protected override void OnCanceled() => Outcome = OperationStatus.Cancelled;
        protected override void OnSuccess() => Outcome = OperationStatus.Success;
        protected override void OnError(Exception ex) => Outcome = OperationStatus.Failure;
    }

    /// <summary>
    /// Gather always chooses region "EU" from what PopulateRegions gave, and First throws if that
    /// code is absent. GoToStep completes Finished only on a final step, and TrySetResult keeps the
    /// first one.
    /// </summary>
    private class InstallView : IInstallWizard
    {
        private readonly TaskCompletionSource<InstallStep> _finished = new TaskCompletionSource<InstallStep>();
        private List<GalmeTecRegion> _regions;
        private InstallWizardPresenter _presenter;

        public Task<InstallStep> Finished => _finished.Task;

        public void SetPresenter(InstallWizardPresenter presenter) => _presenter = presenter;
        public void PopulateRegions(List<GalmeTecRegion> regions) => _regions = regions;
        public void Gather(InstallParameters parameters) => parameters.Region = _regions.First(x => x.Code == "EU");

        public void GoToStep(InstallStep step)
        {
            if (step is InstallStep.FinishedSuccess or InstallStep.FinishedFailure)
                _finished.TrySetResult(step);
        }

        public void ShowErrors(ValidationResult result) { }
        public void Show(InstallParameters parameters) { }
        public void UpdateProgress(ProgressInfo progressInfo) { }
        public void ShowResult(InstallResultEventArgs result) { }
        public void SetPortalLink(string portalUrl) { }
    }

    /// <summary>
    /// Same as InstallView but with nothing to gather: only a final step completes Finished.
    /// </summary>
    private class RemoveView : IRemoveWizard
    {
        private readonly TaskCompletionSource<RemoveStep> _finished = new TaskCompletionSource<RemoveStep>();

        private RemoveWizardPresenter _presenter;

        public Task<RemoveStep> Finished => _finished.Task;

        public void SetPresenter(RemoveWizardPresenter presenter) => _presenter = presenter;

        public void GoToStep(RemoveStep step)
        {
            if (step is RemoveStep.FinishedSuccess or RemoveStep.FinishedFailure)
                _finished.TrySetResult(step);
        }

        public void ShowErrors(ValidationResult result) { }
        public void Show(RemoveParameters parameters) { }
        public void Gather(RemoveParameters parameters) { }
        public void UpdateProgress(ProgressInfo progressInfo) { }
        public void ShowResult(RemoveResultEventArgs result) { }
    }

    private class StartView : IWizardStart
    {
        private readonly TaskCompletionSource<bool> _enabled = new TaskCompletionSource<bool>();
        private WizardStartPresenter _presenter;

        public Task<bool> Enabled => _enabled.Task;
        public bool WasEnabledBefore { get; private set; } = true;

        public void SetPresenter(WizardStartPresenter presenter) => _presenter = presenter;
        public void Disable() => WasEnabledBefore = false;
        public void Enable() => _enabled.TrySetResult(true);
    }

    /// <summary>
    /// Does nothing, so a MainWindowPresenter can be built without a window and only its CanClose
    /// is used.
    /// </summary>
    private class MainWindowView : IMainWindow
    {
        public void Show() { }
        public void SetPresenter(MainWindowPresenter presenter) { }
        public void LoadInMainRegion(UI.Infrastructure.UI.BasePresenter presenter) { }
        public void LoadOnTop(UI.Infrastructure.UI.BasePresenter navigation) { }
        public void LoadOnBottom(UI.Infrastructure.UI.BasePresenter navigation) { }
    }
}
