using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell;

public class MainWindow : Form, IMainWindow
{
    private readonly Panel _mainRegion = new Panel { Dock = DockStyle.Fill };
    private MainWindowPresenter _presenter;

    public MainWindow()
    {
        Text = Application.ProductName;
        ClientSize = new Size(640, 480);
        StartPosition = FormStartPosition.CenterScreen;
        Controls.Add(_mainRegion);
    }

    public void SetPresenter(MainWindowPresenter presenter)
    {
        _presenter = presenter;
    }

    public void LoadInMainRegion(BasePresenter presenter)
    {
        _mainRegion.Controls.Clear();
        Place(presenter, DockStyle.Fill, _mainRegion);
    }

    /// <summary>
    /// A later panel docks above an earlier one, so the header loaded second stands over the
    /// message panel.
    /// </summary>
    public void LoadOnTop(BasePresenter presenter)
    {
        Place(presenter, DockStyle.Top, this);
    }

    public void LoadOnBottom(BasePresenter presenter)
    {
        Place(presenter, DockStyle.Bottom, this);
    }

    private void Place(BasePresenter presenter, DockStyle style, Control parent)
    {
        var view = (Control) presenter.GetView();
        view.Dock = style;
        parent.Controls.Add(view);
        // The filled region must be docked last, so it takes only the room the panels leave.
        _mainRegion.BringToFront();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _presenter.Load();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        e.Cancel = !_presenter.CanClose();
        base.OnFormClosing(e);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        base.OnFormClosed(e);
        // Main runs the message loop without a main form, so it ends only here.
        Application.Exit();
    }
}
