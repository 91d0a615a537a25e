using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// The navigation's Back, handled by whichever step is shown.
/// </summary>
public class GoPrevious : MessageBase
{
}
