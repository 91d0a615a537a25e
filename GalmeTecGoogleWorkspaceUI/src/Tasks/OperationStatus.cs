/*
 * Three outcomes of an operation: success, failure or cancellation.
 */
namespace GalmeTec.GoogleWorkspace.UI.Tasks
{
    public enum OperationStatus
    {
        Success,
        Failure,
        Cancelled
    }
}
