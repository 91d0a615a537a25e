/*
 * Shell window contract that places presenters, passed as BasePresenter, into its main, top or
 * bottom area.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views.Shell {
    public interface IMainWindow : Infrastructure.UI.IView {
        void Show();
        void SetPresenter(MainWindowPresenter presenter);
        void LoadInMainRegion(Infrastructure.UI.BasePresenter presenter);
        void LoadOnTop(Infrastructure.UI.BasePresenter presenter);
        void LoadOnBottom(Infrastructure.UI.BasePresenter presenter);
    }
}
