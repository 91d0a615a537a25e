/*
 * Bus message with a CanClose flag that starts true and that handlers can change.
 */
namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging {
    public class ClosingMessage : MessageBase {
        public bool CanClose { get; set; }

        public ClosingMessage() {
            CanClose = true;
        }
    }
}
