/*
 * Install wizard view contract. It moves between the WizardStep values, shows and gathers
 * InstallParameters, and displays progress, validation errors, results, the region list and the
 * portal link.
 */
using System.Collections.Generic;
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Tasks.Install;

namespace GalmeTec.GoogleWorkspace.UI.Views.Install
{
    public interface IInstallWizard : IView
    {
        void SetPresenter(InstallWizardPresenter presenter);
        void GoToStep(WizardStep step);
        void ShowErrors(ValidationResult result);
        void Show(InstallParameters parameters);
        /// <summary>
        /// Writes the user's input into the given object rather than returning a new one.
        /// </summary>
        void Gather(InstallParameters parameters);
        void UpdateProgress(ProgressInfo progressInfo);
        void ShowResult(InstallResultEventArgs result);
        void PopulateRegions(List<GalmeTecRegion> regions);
        void SetPortalLink(string portalUrl);
    }
    
    /// <summary>
    /// Install steps; unlike the remove wizard's enum, this one starts with Settings.
    /// </summary>
    public enum WizardStep
    {
        Settings,
        SummaryBeforeStart,
        InProgress,
        FinishedFailure,
        FinishedSuccess
    }
}
