namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.UI {
    /// <summary>
    /// Common type of every view, so presenters can hand views to the shell without knowing them.
    /// </summary>
    public interface IView {
    }
}
