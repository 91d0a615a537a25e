/*
 * Tracks the wizard's current step and the gathered remove parameters, and moves between steps.
 * NextIfValid advances only when Validate passes, which holds for every step because Validate has
 * no step cases. Next sends InProgress to a success or failure step according to FinishedStatus.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Tasks;
using GalmeTec.GoogleWorkspace.UI.Tasks.Remove;

namespace GalmeTec.GoogleWorkspace.UI.Views.Remove;

internal class WizardState
{
    public RemoveParameters Parameters { get; internal set; }
    public WizardStep Current { get; internal set; }
    /// <summary>
    /// Set by the presenter when the remove task completes, and read by Next when leaving
    /// InProgress.
    /// </summary>
    public OperationStatus FinishedStatus { get; set; }

    public WizardState()
    {
        Current = WizardStep.SummaryBeforeStart;
        Parameters = new RemoveParameters();
    }

    public ValidationResult NextIfValid()
    {
        var result = Validate();

        if (!result.IsValid)
            return result;

        Next();

        return result;
    }

    public WizardStep Next()
    {
        switch (Current)
        {
            case WizardStep.FinishedFailure or WizardStep.FinishedSuccess:
                return Current;
            case WizardStep.SummaryBeforeStart:
                Current = WizardStep.InProgress;
                return Current;
            case WizardStep.InProgress:
                // Any status other than Success, including cancellation, leads to the
                // failure step.
                Current = FinishedStatus == OperationStatus.Success
                    ? WizardStep.FinishedSuccess
                    : WizardStep.FinishedFailure;
                return Current;
        }
        // Any other step moves to the next value in WizardStep's declaration order.
        Current++;
        return Current;
    }

    public WizardStep Previous()
    {
        // Going back stops at the first step.
        if (Current == WizardStep.SummaryBeforeStart)
            return Current;

        // Moves to the previous value in WizardStep's declaration order.
        Current--;
        return Current;
    }

    private ValidationResult Validate()
    {
        switch (Current)
        {
        }

        return new ValidationResult();
    }

    public bool CanGoNext()
    {
        switch (Current)
        {
            default:
                return true;
        }
    }
}
