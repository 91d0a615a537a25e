using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Takes the message panel out of the layout.
/// </summary>
public class HideMessage : MessageBase
{
}
