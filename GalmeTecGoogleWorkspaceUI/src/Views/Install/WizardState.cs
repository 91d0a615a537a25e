/*
 * Holds the wizard's current step, the install parameters gathered from the view and the install
 * outcome, and moves between steps. Forward moves go through NextIfValid, which validates only on
 * the Settings step. From InProgress, Next picks FinishedSuccess or FinishedFailure from
 * FinishedStatus, so that status must be set before advancing.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Tasks;
using GalmeTec.GoogleWorkspace.UI.Tasks.Install;

namespace GalmeTec.GoogleWorkspace.UI.Views.Install
{
    internal class WizardState
    {
        public InstallParameters Parameters { get; internal set; }
        public WizardStep Current { get; internal set; }
        public OperationStatus FinishedStatus { get; set; }
        public WizardState()
        {
            Current = WizardStep.Settings;
            Parameters = new InstallParameters();
        }
        public ValidationResult NextIfValid()
        {
            var result = Validate();
            if (!result.IsValid)
            {
                return result;
            }
            Next();
            return result;
        }
        public WizardStep Next()
        {
            switch (Current)
            {
                // Finished steps are terminal: Next returns them unchanged.
                case WizardStep.FinishedSuccess:
                case WizardStep.FinishedFailure:
                    return Current;
                case WizardStep.Settings:
                    Current = WizardStep.SummaryBeforeStart;
                    return Current;
                case WizardStep.SummaryBeforeStart:
                    Current = WizardStep.InProgress;
                    return Current;
                case WizardStep.InProgress:
                    // Any status other than Success leads to FinishedFailure.
                    if (FinishedStatus == OperationStatus.Success)
                    {
                        Current = WizardStep.FinishedSuccess;
                        return Current;
                    }
                    Current = WizardStep.FinishedFailure;
                    return Current;
            }
            // Any step not listed above advances to the next enum value.
            Current++;
            return Current;
        }

        public WizardStep Previous()
        {
            if (Current == WizardStep.Settings)
            {
                return Current;
            }
            // Steps back by one enum value, so the declaration order of WizardStep members is the
            // step order.
            Current--;
            return Current;
        }

        private ValidationResult Validate()
        {
            if (Current == WizardStep.Settings)
            {
                return Parameters.ValidateSettings();
            }
            return new ValidationResult();
        }

        public bool CanGoNext()
        {
            switch (Current)
            {
                // Only a default branch exists, so Next is reported as available on every step.
                default:
                    return true;
            }
        }
    }
}
