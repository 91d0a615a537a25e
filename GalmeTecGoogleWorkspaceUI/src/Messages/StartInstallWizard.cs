using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Asks the shell to show the install wizard.
/// </summary>
public class StartInstallWizard : MessageBase
{
}
