/*
 * Drives the install wizard. It fills the view with downloaded regions and the portal link, then
 * moves between steps on GoNext and GoPrevious bus messages. Step order and validation live in
 * WizardState; the presenter copies view input into State.Parameters, asks the state to advance,
 * and reflects the outcome in the view and in UpdateNavigation messages. Reaching InProgress runs
 * an InstallTask on the scheduler, whose Completed event feeds the result back to pick the
 * finished step. Leaving the wizard unsubscribes the presenter and publishes StartWizard.
 */
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Tasks;
using GalmeTec.GoogleWorkspace.UI.Tasks.Install;
using System;
using System.Diagnostics;

namespace GalmeTec.GoogleWorkspace.UI.Views.Install
{
    public class InstallWizardPresenter : BasePresenter<IInstallWizard>
    {
        /// <summary>
        /// Assigned only in StartInstall; until then ApplicationClosing treats the install as not
        /// started.
        /// </summary>
        private InstallTask _task = null!;
        private readonly IMessageBus _bus;
        private readonly IScheduler _scheduler;
        private readonly GalmeTecRegionsDownloader _regions;
        private readonly GalmeTecConfiguration _config;
        private readonly GoogleWorkspaceConfiguration _googleWorkspaceConfig;
        internal InstallResultEventArgs Result { get; set; } = null!;
        internal WizardState State = new WizardState();
        public InstallWizardPresenter(IInstallWizard view,
            IMessageBus bus,
            IScheduler scheduler, GalmeTecRegionsDownloader regions, GalmeTecConfiguration config, GoogleWorkspaceConfiguration googleWorkspaceConfig)
        {
            _bus = bus;
            _scheduler = scheduler;
            _regions = regions;
            _config = config;
            _googleWorkspaceConfig = googleWorkspaceConfig;

            View = view;
            View.SetPresenter(this);
            // Unlike the navigation handlers subscribed in Load, this handler is active from
            // construction onward.
            _bus.Subscribe<ClosingMessage>(ApplicationClosing);
        }
        public async System.Threading.Tasks.Task Load()
        {
            var configuration = await _regions.Download();
            if (configuration != null)
            {
                View.PopulateRegions(configuration.Regions);
            }

            View.SetPortalLink(_config.PortalUrl);

            View.Show(State.Parameters);
            View.GoToStep(State.Current);
            _bus.Subscribe<GoPrevious>(NavigationPrevious);
            _bus.Subscribe<GoNext>(NavigationNext);
            // The second flag is true only when the region download returned a configuration.
            _bus.Publish(new UpdateNavigation(true, configuration != null));
        }
        private void GatherAndNextIfValid()
        {
            // The view's input has to be copied into Parameters before validation, because
            // Settings validation reads Parameters.
            View.Gather(State.Parameters);
            var result = State.NextIfValid();
            ShowValidationResult(result);
            if (result.IsValid)
            {
                _bus.Publish(new UpdateNavigation(true, State.CanGoNext()));
                LoadStep(State.Current);
            }
        }
        private void LoadStep(WizardStep step)
        {
            View.GoToStep(step);
            if (step == WizardStep.InProgress)
            {
                // Reaching InProgress through a valid Next is what launches the install.
                StartInstall();
            }
        }
        private void StartInstall()
        {
            // Both navigation flags are cleared while the task runs.
            _bus.Publish(new UpdateNavigation(false, false));
            _task = new InstallTask(_googleWorkspaceConfig, State.Parameters);
            _task.Status.ProgressChanged += (sender, e) => View.UpdateProgress(e);
            _task.Status.Completed += InstallFinished;
            _scheduler.Start(_task);
        }
        public void Cancel()
        {
            _task.Cancel();
        }
        private void InstallFinished(object? sender, EventArgs e)
        {
            Result = (InstallResultEventArgs)e;
            // FinishedStatus has to be set before GatherAndNextIfValid, because WizardState.Next
            // reads it at InProgress to choose FinishedSuccess or FinishedFailure.
            State.FinishedStatus = Result.Status;
            View.ShowResult(Result);
            GatherAndNextIfValid();
            // Published after GatherAndNextIfValid, so it comes after any UpdateNavigation that
            // call publishes.
            _bus.Publish(new UpdateNavigation(false, true));
        }
        public void CloseSummary()
        {
            GoStartWizard();
        }
        private void NavigationNext(GoNext message)
        {
            // On a finished step Next leaves the wizard instead, since WizardState.Next would
            // return the same step.
            if (State.Current == WizardStep.FinishedSuccess || State.Current == WizardStep.FinishedFailure)
            {
                GoStartWizard();
                return;
            }
            GatherAndNextIfValid();
        }

        private void NavigationPrevious(GoPrevious message)
        {
            if (State.Current == WizardStep.Settings)
            {
                GoStartWizard();
                return;
            }
            View.GoToStep(State.Previous());
            HideErrors();
            _bus.Publish(new UpdateNavigation(true, true));
        }
        private void HideErrors()
        {
            _bus.Publish(new HideMessage());
            View.ShowErrors(new ValidationResult());
        }
        private void ShowErrors(ValidationResult result)
        {
            _bus.Publish(new ShowMessage(result.GetErrors()));
            View.ShowErrors(result);
        }
        private void ShowValidationResult(ValidationResult result)
        {
            if (result.IsValid)
            {
                HideErrors();
                return;
            }
            ShowErrors(result);
        }
        private void GoStartWizard()
        {
            // Unsubscribing first stops this presenter from handling further navigation and
            // closing messages.
            _bus.Unsubscribe(this);
            _bus.Publish(new StartWizard());
        }
        private void ApplicationClosing(ClosingMessage message)
        {
            if (_task != null)
            {
                // Closing is allowed only once a started install has completed; with no task,
                // CanClose keeps whatever value it already had.
                message.CanClose = _task.Status.IsCompleted;
            }
        }
        public void OpenEFPortalLink()
        {
            Browser.Open(_config.PortalUrl);
        }
        public void ReportError()
        {
            System.Windows.Forms.MessageBox.Show("Reported");
        }
    }
}
