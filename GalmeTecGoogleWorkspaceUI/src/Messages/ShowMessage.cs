using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Lines for the message panel, which shows the first three of them.
/// </summary>
public class ShowMessage : MessageBase
{
    public List<string> Messages { get; }

    public ShowMessage(string message)
        : this(new List<string> { message })
    {
    }

    public ShowMessage(List<string> messages)
    {
        Messages = messages;
    }
}
