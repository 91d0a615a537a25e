/*
 * Factory contract returning an instance of any requested type T.
 */
namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.UI {
    public interface IPresenterLocator {
        T Create<T>();
    }
}
