/*
 * Base for cancellable background work. Run awaits the subclass's RunInternal with its own token,
 * then reports the outcome through OnSuccess, OnCanceled or OnError instead of letting exceptions
 * escape.
 */
namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public abstract class InternalTask
    {
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();

        protected InternalTask()
        {
            Status = new TaskStatus();
        }

        public async Task Run()
        {
            try
            {
                await RunInternal(_tokenSource.Token);
                
                // A cancel requested while RunInternal still returned normally counts as
                // cancelled, so subclasses need not throw on the token.
                if (_tokenSource.IsCancellationRequested)
                    OnCanceled();
                else
                    OnSuccess();
            }
            catch (OperationCanceledException) when (_tokenSource.IsCancellationRequested)
            {
                OnCanceled();
            }
            catch (Exception e)
            {
                // Any other exception lands here, including one thrown by the OnSuccess or
                // OnCanceled call above.
                OnError(e);
            }
        }

        public void Cancel()
        {
            // Only signals the token; the work stops only if RunInternal observes it.
            _tokenSource.Cancel();
        }

        protected abstract Task RunInternal(CancellationToken cancel);
        
        protected abstract void OnCanceled();
        protected abstract void OnSuccess();
        protected abstract void OnError(Exception ex);

        public TaskStatus Status { get; }
    }
}
