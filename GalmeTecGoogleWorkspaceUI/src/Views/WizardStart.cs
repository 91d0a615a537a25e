/*
 * Start screen that offers Install, Remove and a help link, each forwarding to the presenter set
 * through SetPresenter. The presenter calls Disable and Enable to lock or unlock the whole screen.
 * Changing Enabled on this control also greys out or restores every child control.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views;

public class WizardStart : UserControl, IWizardStart
{
    private WizardStartPresenter _presenter;

    public WizardStart()
    {
        var install = new Button { Text = "Install", Width = 200, Height = 36 };
        var remove = new Button { Text = "Remove", Width = 200, Height = 36 };
        var howTo = new LinkLabel { Text = "How to configure Google Workspace for GalmeTec", AutoSize = true };
        install.Click += (_, _) => _presenter.Install();
        remove.Click += (_, _) => _presenter.Remove();
        howTo.LinkClicked += (_, _) => _presenter.OpenKBLink();
        Controls.Add(new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.TopDown,
            Padding = new Padding(24),
            Controls =
            {
                new Label { Text = "Set up GalmeTec mail signing for your Google Workspace domain, or remove it.", AutoSize = true },
                install,
                remove,
                howTo
            }
        });
    }

    public void SetPresenter(WizardStartPresenter presenter)
    {
        _presenter = presenter;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // The presenter must be set before the control loads, or this call throws a
        // NullReferenceException.
        _presenter.Load();
    }

    public void Disable()
    {
        Enabled = false;
    }

    public void Enable()
    {
        Enabled = true;
    }
}
