namespace GalmeTec.GoogleWorkspace.UI.Tasks
{
    /// <summary>
    /// Outcome of an install or removal; ErrorMessage is set only on failure.
    /// </summary>
    public abstract class OperationResultEventArgs : EventArgs
    {
        public OperationStatus Status { get; }
        public string ErrorMessage { get; }

        protected OperationResultEventArgs(OperationStatus status, string errorMessage)
        {
            Status = status;
            ErrorMessage = errorMessage;
        }
    }
}
