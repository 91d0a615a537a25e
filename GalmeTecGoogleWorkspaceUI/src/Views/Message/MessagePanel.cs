/*
 * Yellow strip that shows one message in dark red and hides itself on Collapse. The presenter, set
 * through SetPresenter before loading, decides when to display or collapse it.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views.Message;

public class MessagePanel : UserControl, IMessagePanel
{
    private readonly Label _text = new Label { Dock = DockStyle.Fill, ForeColor = Color.DarkRed };
    private MessagePanelPresenter _presenter;

    public MessagePanel()
    {
        Height = 60;
        Padding = new Padding(12, 6, 12, 6);
        BackColor = Color.LightYellow;
        Controls.Add(_text);
    }

    public void SetPresenter(MessagePanelPresenter presenter)
    {
        _presenter = presenter;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _presenter.Load();
    }

    public void DisplayMessage(string text)
    {
        _text.Text = text;
        // Show makes the panel visible again after an earlier Collapse.
        Show();
    }

    public void Collapse()
    {
        Hide();
    }
}
