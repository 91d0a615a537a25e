/*
 * Empty root type that every message sent through the bus must derive from.
 */
namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Messaging {
    public abstract class MessageBase {
    }
}
