using GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;

namespace GalmeTec.GoogleWorkspace.UI.Views.Shell.Header;

/// <summary>
/// Contract for the main window's header panel; the view receives its presenter through
/// SetPresenter rather than creating one itself.
/// </summary>
public interface IHeaderPanel : IView
{
    /// <summary>
    /// Sets the presenter for the form.
    /// </summary>
    /// <param name="presenter">The presenter that will manage this form.</param>
    void SetPresenter(HeaderPresenter presenter);
}
