using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;

namespace GalmeTec.GoogleWorkspace.UI.Messages;

/// <summary>
/// Asks the shell to show this presenter's view in its main region.
/// </summary>
public class ShowInMainRegion : MessageBase
{
    public BasePresenter Presenter { get; }

    public ShowInMainRegion(BasePresenter presenter)
    {
        Presenter = presenter;
    }
}
