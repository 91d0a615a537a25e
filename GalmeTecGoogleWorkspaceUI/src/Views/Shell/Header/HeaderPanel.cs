using GalmeTec.GoogleWorkspace.UI.Infrastructure;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;

public class HeaderPanel : UserControl, IHeaderPanel
{
    private HeaderPresenter _presenter;

    public HeaderPanel()
    {
        Height = 56;
        BackColor = Color.White;

        // Anchored to the right edge and added first, so it stays above the title that fills the rest.
        var about = new LinkLabel { Text = "About", AutoSize = true, Location = new Point(Width - 60, 20), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        about.LinkClicked += (_, _) => _presenter.About();
        Controls.Add(about);
        Controls.Add(new Label
        {
            Text = Application.ProductName,
            // By name: Mono's libgdiplus draws a private collection's family as empty boxes,
            // while the same name finds the font where it is also installed.
            Font = new Font(PrivateFonts.Family.Name, 18),
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleLeft,
            Padding = new Padding(12, 0, 0, 0)
        });
    }

    public void SetPresenter(HeaderPresenter presenter)
    {
        _presenter = presenter;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _presenter.Load();
    }
}
