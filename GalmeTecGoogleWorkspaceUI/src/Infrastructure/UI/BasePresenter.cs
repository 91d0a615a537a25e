/*
 * The base stores the view untyped for GetView; the generic View property casts it back to T on
 * every read.
 */
namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.UI {
    public abstract class BasePresenter<T> : BasePresenter where T : IView {
        public T View {
            get => (T) _view;
            set => _view = value;
        }
    }

    public abstract class BasePresenter
    {
        protected IView _view;

        public IView GetView() {
            return _view;
        }
    }
}
