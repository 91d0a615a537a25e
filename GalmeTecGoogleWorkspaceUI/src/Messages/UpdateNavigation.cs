using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Which of the navigation's Back and Next buttons the current step offers.
/// </summary>
public class UpdateNavigation : MessageBase
{
    public bool BackVisibility { get; }
    public bool NextVisibility { get; }

    public UpdateNavigation(bool backVisibility, bool nextVisibility)
    {
        BackVisibility = backVisibility;
        NextVisibility = nextVisibility;
    }
}
