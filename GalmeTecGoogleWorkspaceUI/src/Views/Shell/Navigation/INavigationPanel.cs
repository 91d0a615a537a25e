using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using GalmeTec.GoogleWorkspace.UI.Messages;
using GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell.Navigation;

/// <summary>
/// Contract for the navigation panel; besides taking its presenter, it must redraw itself whenever
/// navigation data changes.
/// </summary>
public interface INavigationPanel : IView
{
    /// <summary>
    /// Sets the presenter for the form.
    /// </summary>
    /// <param name="presenter">The presenter that will manage this form.</param>
    void SetPresenter(NavigationPresenter presenter);

    /// <summary>
    /// Refreshes the panel from an UpdateNavigation message carrying the new navigation data.
    /// </summary>
    void Update(UpdateNavigation message);
}
