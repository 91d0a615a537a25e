/*
 * Presenter for the wizard's start page. Load hides any message and both navigation buttons, then
 * installs Playwright in the background at most once per process, keeping the view disabled until
 * the install succeeds. Install and Remove only publish messages that start the matching wizard.
 * Install progress and errors reach the user through the message bus.
 */
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Tasks.PlaywrightInstall;
using System.Diagnostics;

namespace GalmeTec.GoogleWorkspace.UI.Views;

public class WizardStartPresenter : BasePresenter<IWizardStart>
{
    /// <summary>
    /// Static so the flag outlives transient presenter instances; it is set only on success, so a
    /// failed install runs again on the next Load.
    /// </summary>
    static bool _playwrightInstalled;

    readonly IMessageBus _messenger;
    readonly IScheduler _scheduler;
    readonly GalmeTecConfiguration _config;

    public WizardStartPresenter(IWizardStart view, IMessageBus messenger, IScheduler scheduler, GalmeTecConfiguration config)
    {
        _messenger = messenger;
        _scheduler = scheduler;
        _config = config;

        View = view;
        View.SetPresenter(this);
    }
    
    public void Install()
    {
        _messenger.Publish(new StartInstallWizard());
    }

    public void Remove()
    {
        _messenger.Publish(new StartRemoveWizard());
    }

    public void Load()
    {
        _messenger.Publish(new HideMessage());
        _messenger.Publish(new UpdateNavigation(backVisibility: false, nextVisibility: false));

        InstallPlaywright();
    }

    void InstallPlaywright()
    {
        if (!_playwrightInstalled)
        {
            View.Disable();

            var playwrightInst = new PlaywrightInstallTask();
            // Handlers are attached before Start so events raised early by the task still reach
            // them.
            playwrightInst.Status.ProgressChanged += PlaywrightProgressChanged;
            playwrightInst.Status.Completed += PlaywrightInstallCompleted;
            _scheduler.Start(playwrightInst);
        }
    }

    void PlaywrightProgressChanged(object? sender, ProgressInfo e)
    {
        _messenger.Publish(new ShowMessage(e.Message));
    }

    void PlaywrightInstallCompleted(object? sender, EventArgs e)
    {
        // The cast expects Completed to carry PlaywrightInstallResultEventArgs; any other type
        // throws InvalidCastException.
        var args = (PlaywrightInstallResultEventArgs)e;
        if (args.Success)
        {
            _playwrightInstalled = true;
            _messenger.Publish(new HideMessage());
            View.Enable();
        }
        else
        {
            // On failure the view stays disabled and the error stays on screen.
            _messenger.Publish(new ShowMessage(args.ErrorMessage));
        }
    }

    public void OpenKBLink()
    {
        Browser.Open(_config.KBHowToConfigureGoogleWorkspaceUrl);
    }
}
