/*
 * Drives a remove operation through the steps kept in WizardState, reacting to GoNext and
 * GoPrevious messages from the bus. Moving into InProgress builds a RemoveTask from the gathered
 * parameters and hands it to the scheduler. The task's Completed event records the result and
 * advances again to a finished step. Leaving the wizard removes this presenter's subscriptions and
 * publishes StartWizard, and while a started task is unfinished the presenter reports that the
 * application cannot close.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Tasks;
using GalmeTec.GoogleWorkspace.UI.Tasks.Remove;

namespace GalmeTec.GoogleWorkspace.UI.Views.Remove;

public class RemoveWizardPresenter : BasePresenter<IRemoveWizard>
{
    private readonly IMessageBus _bus;
    private RemoveTask? _task;

    internal RemoveResultEventArgs? Result { get; set; }
    internal WizardState State = new();
    private readonly IScheduler _scheduler;
    private readonly GoogleWorkspaceConfiguration _config;

    public RemoveWizardPresenter(IRemoveWizard view, IMessageBus bus, IScheduler scheduler,
        GoogleWorkspaceConfiguration config)
    {
        _bus = bus;
        _scheduler = scheduler;
        _config = config;
        View = view;
        View.SetPresenter(this);

        // This is subscribed in the constructor rather than in Load, so closing is checked even
        // before the wizard is shown.
        _bus.Subscribe<ClosingMessage>(ApplicationClosing);
    }

    public void Load()
    {
        View.Show(State.Parameters);
        View.GoToStep(State.Current);

        _bus.Subscribe<GoPrevious>(NavigationPrevious);
        _bus.Subscribe<GoNext>(NavigationNext);

        _bus.Publish(new UpdateNavigation(true, true));
    }

    public void GatherAndNextIfValid()
    {
        View.Gather(State.Parameters);
        // Parameters are gathered from the view first, so validation and the task see the latest
        // input.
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
            StartRemove();
    }

    private void StartRemove()
    {
        _bus.Publish(new UpdateNavigation(false, false));

        _task = new RemoveTask(_config, State.Parameters);
        _task.Status.ProgressChanged += (_, e) => View.UpdateProgress(e);
        _task.Status.Completed += RemoveFinished;

        _scheduler.Start(_task);
    }

    public void Cancel()
    {
        // Only valid after StartRemove has created the task; before that _task is null.
        _task!.Cancel();
    }

    private void RemoveFinished(object? sender, EventArgs e)
    {
        Result = (RemoveResultEventArgs)e;
        // FinishedStatus must be set before GatherAndNextIfValid, because WizardState.Next reads
        // it to choose FinishedSuccess or FinishedFailure when leaving InProgress.
        State.FinishedStatus = Result.Status;

        View.ShowResult(Result);

        GatherAndNextIfValid();
        _bus.Publish(new UpdateNavigation(false, true));
    }

    public void CloseSummary()
    {
        GoStartWizard();
    }

    private void NavigationNext(GoNext message)
    {
        // At a finished step Next would keep the same step, so going forward returns to the start
        // wizard instead.
        if (State.Current == WizardStep.FinishedSuccess || State.Current == WizardStep.FinishedFailure)
        {
            GoStartWizard();
            return;
        }

        GatherAndNextIfValid();
    }

    private void NavigationPrevious(GoPrevious message)
    {
        if (State.Current == WizardStep.SummaryBeforeStart)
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
        // An empty ValidationResult, the same value a passing step gets from validation, clears
        // the errors shown in the view.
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
        // Removes this presenter's bus subscriptions before StartWizard is published.
        _bus.Unsubscribe(this);
        _bus.Publish(new StartWizard());
    }

    private void ApplicationClosing(ClosingMessage message)
    {
        // Before any task has started, the message is left unchanged.
        if (_task is not null)
            message.CanClose = _task.Status.IsCompleted;
    }
}
