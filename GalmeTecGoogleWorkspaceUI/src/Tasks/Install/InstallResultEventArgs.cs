/*
 * Carries the status and error message of an install run to whoever handles its result.
 */
namespace GalmeTec.GoogleWorkspace.UI.Tasks.Install
{
    public class InstallResultEventArgs : OperationResultEventArgs
    {
        public InstallResultEventArgs(OperationStatus status, string errorMessage)
            : base(status, errorMessage)
        {
        }
    }
}
