/*
 * Carries the status and error message of a remove run to its handler.
 */
namespace GalmeTec.GoogleWorkspace.UI.Tasks.Remove
{
    public class RemoveResultEventArgs : OperationResultEventArgs
    {
        public RemoveResultEventArgs(OperationStatus status, string errorMessage)
            : base(status, errorMessage)
        {
        }
    }
}
