/*
 * Presenter for the About dialog, which only hands the request to show the dialog to the view it
 * was given.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;

namespace GalmeTec.GoogleWorkspace.UI.Views.About;

public class AboutPresenter : BasePresenter<IAboutView>
{
    public AboutPresenter(IAboutView view)
    {
        View = view;
    }

    public void ShowDialog()
    {
        View.ShowDialog();
    }
}
