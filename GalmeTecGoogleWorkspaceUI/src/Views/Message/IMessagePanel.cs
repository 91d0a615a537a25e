/*
 * Message panel view contract: it displays text and can be hidden or collapsed.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views.Message {
    public interface IMessagePanel : Infrastructure.UI.IView {
        void SetPresenter(MessagePanelPresenter presenter);
        void Hide();
        void DisplayMessage(string text);
        void Collapse();
    }
}
