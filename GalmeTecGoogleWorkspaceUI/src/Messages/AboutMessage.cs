using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Asks the shell to show the about dialog.
/// </summary>
public class AboutMessage : MessageBase
{
}
