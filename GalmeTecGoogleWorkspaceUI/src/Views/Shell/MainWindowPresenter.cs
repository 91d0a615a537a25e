/*
 * Drives the main window: Load creates the message, header and navigation panels through the
 * presenter locator, puts the first two on top and navigation at the bottom, shows the start
 * wizard, then subscribes to bus messages. Those subscriptions swap the main region between the
 * start, install and remove wizards or any presenter sent in ShowInMainRegion, and open the About
 * dialog. CanClose lets other subscribers decide through a shared ClosingMessage.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Views.Install;
using GalmeTec.GoogleWorkspace.UI.Views.Message;
using GalmeTec.GoogleWorkspace.UI.Views.Remove;
using GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;
using GalmeTec.GoogleWorkspace.UI.Views.Shell.Navigation;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell;

public class MainWindowPresenter: BasePresenter<IMainWindow>
{
    private readonly IPresenterLocator _presenterLocator;
    private readonly IMessageBus _messages;

    public MainWindowPresenter(IMainWindow view, IPresenterLocator presenterLocator, IMessageBus messages)
    {
        _presenterLocator = presenterLocator;
        _messages = messages;
        View = view;
        View.SetPresenter(this);
    }

    public void Load()
    {
        MessagePanelPresenter messagePanel = _presenterLocator.Create<MessagePanelPresenter>();
        HeaderPresenter headerPanel = _presenterLocator.Create<HeaderPresenter>();
        NavigationPresenter buttonPanel = _presenterLocator.Create<NavigationPresenter>();
        View.LoadOnTop(messagePanel);
        View.LoadOnTop(headerPanel);
        View.LoadOnBottom(buttonPanel);

        // The start wizard is shown directly before subscribing, so the first screen needs no
        // StartWizard message; messages published before the next line runs are not handled here.
        ShowStartWizard();
        SubscribeToMessages();
    }

    private void SubscribeToMessages()
    {
        _messages.Subscribe<StartWizard>(x => ShowStartWizard());
        _messages.Subscribe<StartInstallWizard>(StartInstallWizard);
        _messages.Subscribe<StartRemoveWizard>(StartRemoveWizard);
        // Lets any code place an arbitrary presenter in the main region without referencing this
        // class.
        _messages.Subscribe<ShowInMainRegion>(x => LoadInMainRegion(x.Presenter));
        _messages.Subscribe<AboutMessage>(x => About());
    }

    private void ShowStartWizard()
    {
        LoadInMainRegion(_presenterLocator.Create<WizardStartPresenter>());
    }

    private void ShowTutorial()
    {

    }

    private void StartInstallWizard(StartInstallWizard message)
    {
        LoadInMainRegion(_presenterLocator.Create<InstallWizardPresenter>());
    }

    private void StartRemoveWizard(StartRemoveWizard message)
    {
        LoadInMainRegion(_presenterLocator.Create<RemoveWizardPresenter>());
    }

    private void LoadInMainRegion(BasePresenter presenter)
    {
        View.LoadInMainRegion(presenter);
    }

    public void Show()
    {
        View.Show();
    }

    public bool CanClose()
    {
        // Subscribers receive this same instance and may change its CanClose flag; the return
        // value reads the flag after Publish returns.
        var canClose = new ClosingMessage();
        _messages.Publish(canClose);
        return canClose.CanClose;
    }

    public void About()
    {
        // A new AboutPresenter is created on every call and shown as a dialog.
        _presenterLocator.Create<Views.About.AboutPresenter>().ShowDialog();
    }
}
