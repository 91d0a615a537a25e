using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Asks the shell to show the start page again.
/// </summary>
public class StartWizard : MessageBase
{
}
