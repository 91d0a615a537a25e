using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// The navigation's Next, handled by whichever step is shown.
/// </summary>
public class GoNext : MessageBase
{
}
