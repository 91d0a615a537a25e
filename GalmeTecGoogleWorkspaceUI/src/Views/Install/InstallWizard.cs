/*
 * Install wizard view: the user picks a GalmeTec region, reads a summary of what will be added to
 * Google Workspace, follows progress, and then sees either the failure page or the success page
 * with the portal link. Every button and link forwards to the presenter. That presenter must be
 * set through SetPresenter before the control loads, because OnLoad calls it at once. The
 * presenter moves data in and out with Show and Gather, marks errors with ShowErrors and picks the
 * page with GoToStep.
 */
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation;
using GalmeTec.GoogleWorkspace.UI.Tasks.Install;

namespace GalmeTec.GoogleWorkspace.UI.Views.Install;

public class InstallWizard : WizardPages<WizardStep>, IInstallWizard
{
    private readonly ComboBox _regions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(GalmeTecRegion.Description), Width = 300 };
    private readonly Label _regionError = new Label { AutoSize = true, ForeColor = Color.DarkRed };
    private readonly Label _summary = Paragraph("");
    private readonly LinkLabel _portalLink = new LinkLabel { AutoSize = true };
    private InstallWizardPresenter _presenter;

    public InstallWizard()
    {
        var reportError = new Button { Text = "Report error", AutoSize = true };
        // The lambdas read the _presenter field only when clicked, so they use a presenter that
        // was set after construction.
        reportError.Click += (_, _) => _presenter.ReportError();
        _portalLink.LinkClicked += (_, _) => _presenter.OpenEFPortalLink();

        AddPage(WizardStep.Settings, Paragraph("GalmeTec region that signs your mail:"), _regions, _regionError);
        AddPage(WizardStep.SummaryBeforeStart, _summary);
        AddProgressPage(WizardStep.InProgress, () => _presenter.Cancel());
        AddFailurePage(WizardStep.FinishedFailure, reportError);
        AddPage(WizardStep.FinishedSuccess, Paragraph("GalmeTec is set up for your Google Workspace. Manage signing in the GalmeTec portal:"), _portalLink);
    }

    public void SetPresenter(InstallWizardPresenter presenter)
    {
        _presenter = presenter;
    }

    protected override async void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // OnLoad returns at the first await that does not complete at once, so the rest of the
        // presenter's loading runs while the control is already showing.
        await _presenter.Load();
    }

    public override void GoToStep(WizardStep step)
    {
        // The summary is rebuilt from the region selected when this step is entered. With no
        // region selected, the previous text stays.
        if (step == WizardStep.SummaryBeforeStart && _regions.SelectedItem is GalmeTecRegion region)
        {
            _summary.Text = $"The wizard adds to your Google Workspace:\n- the host {EFNames.HostName} for {region.Description}\n" +
                            $"- the compliance rule \"{EFNames.RouteToGalmeTec}\", which routes unsigned outgoing mail to it\n" +
                            $"- the SMTP relay rule \"{EFNames.RouteFromGalmeTec}\", which accepts the signed mail back from {region.IP}";
        }

        base.GoToStep(step);
    }

    public void ShowErrors(ValidationResult result)
    {
        // Region is the only input on these pages, so its error is the only one shown.
        _regionError.Text = result.GetError<InstallParameters>(x => x.Region);
    }

    public void Show(InstallParameters parameters)
    {
        _regions.SelectedItem = parameters.Region;
    }

    public void Gather(InstallParameters parameters)
    {
        parameters.Region = (GalmeTecRegion) _regions.SelectedItem;
    }

    public void ShowResult(InstallResultEventArgs result)
    {
        ShowOutcome(result);
    }

    public void PopulateRegions(List<GalmeTecRegion> regions)
    {
        // A region the service has switched off is not offered.
        _regions.Items.AddRange(regions.Where(x => x.Enabled).ToArray<object>());
    }

    public void SetPortalLink(string portalUrl)
    {
        _portalLink.Text = portalUrl;
    }
}
