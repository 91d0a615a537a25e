using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Asks the shell to show the remove wizard.
/// </summary>
public class StartRemoveWizard : MessageBase
{
}
