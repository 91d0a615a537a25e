/*
 * Presenter for the header panel: the constructor keeps the message bus and binds itself to the
 * view, and About only publishes an AboutMessage, leaving the dialog to subscribers such as the
 * main window presenter.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Messages;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;

public class HeaderPresenter: BasePresenter<IHeaderPanel>
{
    private readonly IMessageBus _bus;
    
    public HeaderPresenter(IHeaderPanel view, IMessageBus bus)
    {
        _bus = bus;
        View = view;
        View.SetPresenter(this);
    }
    
    public void Load()
    {
        
    }

    public void About()
    {
        _bus.Publish<AboutMessage>();
    }
}
