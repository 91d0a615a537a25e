/*
 * Remove wizard view contract that mirrors the install wizard without the region and portal
 * members; Gather fills the given RemoveParameters.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Tasks.Remove;
 
namespace GalmeTec.GoogleWorkspace.UI.Views.Remove
{
    public interface IRemoveWizard : IView
    {
        void SetPresenter(RemoveWizardPresenter presenter);
        void GoToStep(WizardStep step);
        void ShowErrors(ValidationResult result);
        void Show(RemoveParameters parameters);
        void Gather(RemoveParameters parameters);
        void UpdateProgress(ProgressInfo progressInfo);
        void ShowResult(RemoveResultEventArgs result);
    }
 
    /// <summary>
    /// Same names as the install enum minus Settings, so the numbers differ: SummaryBeforeStart is
    /// 0 here and 1 there.
    /// </summary>
    public enum WizardStep
    {
        SummaryBeforeStart,
        InProgress,
        FinishedFailure,
        FinishedSuccess
    }
}
