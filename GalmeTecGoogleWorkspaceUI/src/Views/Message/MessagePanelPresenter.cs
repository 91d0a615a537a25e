/*
 * Shows messages from the message bus in a panel. Load hides the view and then subscribes to two
 * messages: each ShowMessage is cut down by Format to at most three lines plus an ellipsis line,
 * and HideMessage collapses the panel.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Messages;

namespace GalmeTec.GoogleWorkspace.UI.Views.Message;

public class MessagePanelPresenter : BasePresenter<IMessagePanel>
{
    private readonly IMessageBus _messages;

    public MessagePanelPresenter(IMessagePanel view, IMessageBus messages)
    {
        _messages = messages;
        View = view;
        View.SetPresenter(this);
    }

    public void Load()
    {
        View.Hide();
        _messages.Subscribe<ShowMessage>(DisplayMessage);
        _messages.Subscribe<HideMessage>(_ => View.Collapse());
    }

    internal void DisplayMessage(ShowMessage message)
    {
        View.DisplayMessage(Format(message.Messages));
    }

    internal static string Format(List<string> messages)
    {
        return string.Join("\n", GetFirstThree(messages).ToArray());
    }

    /// <summary>
    /// FindAll visits items in order, and the counter in the predicate lets only the first three
    /// through. With five messages the result is those three plus "...", and an empty list gives an
    /// empty list and so an empty string.
    /// </summary>
    internal static List<string> GetFirstThree(List<string> messages)
    {
        var count = 0;
        var firstThree = messages.FindAll(_ => count++ < 3);

        if (messages.Count > 3)
            firstThree.Add("...");

        return firstThree;
    }
}
