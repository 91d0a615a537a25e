/*
 * Remove wizard view: a fixed summary of the rules and host to be deleted, a progress page whose
 * Cancel goes to the presenter, and then a failure or success page. The presenter must be set
 * before the control loads, since Load and Cancel call it directly.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Tasks.Remove;

namespace GalmeTec.GoogleWorkspace.UI.Views.Remove;

public class RemoveWizard : WizardPages<WizardStep>, IRemoveWizard
{
    private RemoveWizardPresenter _presenter;

    public RemoveWizard()
    {
        // The page takes no user input, so the summary is built once from the name constants.
        AddPage(WizardStep.SummaryBeforeStart, Paragraph(
            $"The wizard removes from your Google Workspace:\n- the compliance rule \"{EFNames.RouteToGalmeTec}\"\n" +
            $"- the SMTP relay rule \"{EFNames.RouteFromGalmeTec}\"\n- the host {EFNames.HostName}"));
        AddProgressPage(WizardStep.InProgress, () => _presenter.Cancel());
        AddFailurePage(WizardStep.FinishedFailure);
        AddPage(WizardStep.FinishedSuccess, Paragraph("GalmeTec is removed from your Google Workspace."));
    }

    public void SetPresenter(RemoveWizardPresenter presenter)
    {
        _presenter = presenter;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _presenter.Load();
    }

    // The wizard has no fields, so there is nothing to show, gather or mark.
    public void ShowErrors(ValidationResult result)
    {
    }

    public void Show(RemoveParameters parameters)
    {
    }

    public void Gather(RemoveParameters parameters)
    {
    }

    public void ShowResult(RemoveResultEventArgs result)
    {
        // Puts the error message, or the status when there is none, on the failure page.
        ShowOutcome(result);
    }
}
