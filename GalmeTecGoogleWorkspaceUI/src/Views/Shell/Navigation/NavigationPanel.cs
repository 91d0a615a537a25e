/*
 * Bottom bar of the shell with About, Back and Next buttons, each forwarding to the presenter. The
 * presenter decides through Update which of Back and Next are shown. It must be set before
 * loading, because OnLoad calls it.
 */
using GalmeTec.GoogleWorkspace.UI.Messages;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell.Navigation;

public class NavigationPanel : UserControl, INavigationPanel
{
    private readonly Button _back = new Button { Text = "< Back" };
    private readonly Button _next = new Button { Text = "Next >" };
    private NavigationPresenter _presenter;

    public NavigationPanel()
    {
        Height = 44;
        var about = new Button { Text = "About" };
        about.Click += (_, _) => _presenter.About();
        _back.Click += (_, _) => _presenter.Previous();
        _next.Click += (_, _) => _presenter.Next();
        // With right-to-left flow the first control added sits rightmost, so on screen the order
        // from left to right is About, Back, Next.
        Controls.Add(new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.RightToLeft,
            Padding = new Padding(6),
            Controls = { _next, _back, about }
        });
    }

    public void SetPresenter(NavigationPresenter presenter)
    {
        _presenter = presenter;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _presenter.Load();
    }

    public void Update(UpdateNavigation message)
    {
        // Only Back and Next change here; About is never hidden.
        _back.Visible = message.BackVisibility;
        _next.Visible = message.NextVisibility;
    }
}
