/*
 * Presenter for the navigation buttons: Next, Previous and About turn clicks into GoNext,
 * GoPrevious and AboutMessage bus messages, while Load subscribes to UpdateNavigation so the panel
 * mirrors whatever state other presenters publish.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Messages;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell.Navigation;

public class NavigationPresenter : BasePresenter<INavigationPanel>
{
    private readonly IMessageBus _messages;

    public NavigationPresenter(INavigationPanel view, IMessageBus messages)
    {
        _messages = messages;
        View = view;
        View.SetPresenter(this);
    }

    public void Load()
    {
        // Load must run before any UpdateNavigation is published, or the panel misses that state.
        _messages.Subscribe<UpdateNavigation>(UpdateState);
    }

    private void UpdateState(UpdateNavigation message)
    {
        View.Update(message);
    }

    public void Next()
    {
        _messages.Publish<GoNext>();
    }

    public void Previous()
    {
        _messages.Publish<GoPrevious>();
    }

    public void About()
    {
        _messages.Publish<AboutMessage>();
    }
}
