namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading
{
    /// <summary>
    /// What a running task tells its presenter; handlers touch views, so both events are raised on
    /// the UI thread.
    /// </summary>
    public class TaskStatus
    {
        public event EventHandler<ProgressInfo> ProgressChanged;
        public event EventHandler Completed;

        public bool IsCompleted { get; private set; }

        public void ReportProgress(ProgressInfo progress)
        {
            UI.Synchronize(() => ProgressChanged?.Invoke(this, progress));
        }

        /// <summary>
        /// The result args are the task's own type, which the presenter casts back.
        /// </summary>
        public void Complete(EventArgs result)
        {
            IsCompleted = true;
            UI.Synchronize(() => Completed?.Invoke(this, result));
        }
    }
}
