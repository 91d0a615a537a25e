/*
 * View contract for the About window, shown through ShowDialog.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views.About {
    public interface IAboutView : Infrastructure.UI.IView {
        void ShowDialog();
    }
}
