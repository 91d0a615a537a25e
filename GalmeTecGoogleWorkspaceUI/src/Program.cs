/*
 * Entry point for a Windows Forms app with two modes. Given a first argument of install, it only
 * runs the Playwright installer and exits with that code. Otherwise it loads fonts and Forms
 * defaults, builds a generic host whose container holds configuration objects, presenters, views
 * and shared services, and takes the presenter locator from it. It then creates and shows the main
 * window presenter and runs the message loop with no main form.
 */
using GalmeTec.GoogleWorkspace.UI.Configuration;
using GalmeTec.GoogleWorkspace.UI.Infrastructure;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Views;
using GalmeTec.GoogleWorkspace.UI.Views.About;
using GalmeTec.GoogleWorkspace.UI.Views.Install;
using GalmeTec.GoogleWorkspace.UI.Views.Message;
using GalmeTec.GoogleWorkspace.UI.Views.Remove;
using GalmeTec.GoogleWorkspace.UI.Views.Shell;
using GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;
using GalmeTec.GoogleWorkspace.UI.Views.Shell.Navigation;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Runtime.Versioning;

namespace GalmeTec.GoogleWorkspace.UI;

internal static class Program
{
    /// <summary>
    /// Held in a static field for the process lifetime and installed before any window is created.
    /// </summary>
    private static readonly PrivateFonts _fonts = new PrivateFonts();

    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    [SupportedOSPlatform("windows")]
    private static int Main(string[] args)
    {
        // The comparison is exact and case-sensitive; with no arguments FirstOrDefault gives null,
        // so the UI path runs.
        if (args.FirstOrDefault() == "install")
        {
            return PlaywrightInstaller.Install();
        }
        else
        {
            // Subscribed before any UI exists, so exceptions from all later startup steps reach
            // the handler.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            _fonts.Install();

            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            ApplicationConfiguration.Initialize();

            // The host is built but never started, so it serves only as a container with default
            // configuration sources such as appsettings.json and environment variables.
            var presenterLocator = Host
                .CreateDefaultBuilder()
                .ConfigureServices((context, services)
                    =>
                {
                    // Both configuration objects are bound once here and registered as instances,
                    // so changes to configuration after startup do not reach them.
                    var googleWorkspaceConfiguration = context.Configuration.CreateConfig<GoogleWorkspaceConfiguration>(GoogleWorkspaceConfiguration.ConfigKey);
                    services.AddSingleton(googleWorkspaceConfiguration);

                    var galmeTecConfiguration = context.Configuration.CreateConfig<GalmeTecConfiguration>(GalmeTecConfiguration.ConfigKey);
                    services.AddSingleton(galmeTecConfiguration);

                    services.AddSingleton<GalmeTecRegionsDownloader>();

                    services.AddSingleton<IPresenterLocator, PresenterLocator>();


                    // Presenters and views are transient, so each request gets a fresh pair, while
                    // the message bus, scheduler, downloader and locator are singletons shared by
                    // all of them.
                    services.AddTransient<MainWindowPresenter>();
                    services.AddTransient<MessagePanelPresenter>();
                    services.AddTransient<HeaderPresenter>();
                    services.AddTransient<NavigationPresenter>();

                    services.AddTransient<WizardStartPresenter>();

                    services.AddTransient<AboutPresenter>();


                    services.AddTransient<InstallWizardPresenter>();

                    services.AddTransient<RemoveWizardPresenter>();


                    services.AddTransient<IMainWindow, MainWindow>();
                    services.AddTransient<IMessagePanel, MessagePanel>();
                    services.AddTransient<IHeaderPanel, HeaderPanel>();
                    services.AddTransient<INavigationPanel, NavigationPanel>();

                    services.AddTransient<IWizardStart, WizardStart>();

                    services.AddTransient<IAboutView, AboutView>();
                    services.AddTransient<IInstallWizard, InstallWizard>();
                    services.AddTransient<IRemoveWizard, RemoveWizard>();

                    services.AddSingleton<IMessageBus, MessageBus>();
                    services.AddSingleton<IScheduler, Scheduler>();

                })
                .Build()
                .Services.GetRequiredService<IPresenterLocator>();

            // Resolving the main presenter also constructs its window, which the next step depends
            // on.
            var mainPresenter = presenterLocator.Create<MainWindowPresenter>();

            // Creating the main window installed Windows Forms' synchronization context, which
            // task events are posted through.
            Infrastructure.Multithreading.UI.InitializeOnUIThread();

            mainPresenter.Show();

            // Without a form argument the loop keeps running until Application.Exit is called;
            // closing a window alone does not end it.
            Application.Run();

            // A normal UI run always exits with 0.
            return 0;
        }

    }
    /// <summary>
    /// The body is empty, so subscribing does not stop the runtime from ending the process.
    /// </summary>
    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
    }
}
