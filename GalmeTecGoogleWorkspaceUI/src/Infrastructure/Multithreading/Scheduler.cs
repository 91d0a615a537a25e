/*
 * Runs an InternalTask on the thread pool and lets callers block until it ends, or cancel it and
 * then block. UI captures the startup SynchronizationContext so background code can post callbacks
 * to the UI thread.
 */
using System;
using System.Threading.Tasks;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading
{
    public class Scheduler : IScheduler
    {
        /// <summary>
        /// Only the latest started task is tracked; calling Start again replaces it without
        /// waiting.
        /// </summary>
        private Task _task;
                        
        public void Start(InternalTask process)
        {
            _task = Task.Run(process.Run);
        }

        public void Wait()
        {
            if (_task == null)
                return;
            
            _task.Wait();
            
            _task = null;
        }

        public void Abort(InternalTask process)
        {
            if (_task == null)
                return;
            
            // Cancels the process passed in, which need not be the tracked one, then blocks on the
            // tracked task.
            process.Cancel();
            
            Wait();
        }
    }
    
    public static class UI
    {
        /// Must call from application start on UI thread
        private static System.Threading.SynchronizationContext _context; 

        public static void InitializeOnUIThread()
        {
            _context = System.Threading.SynchronizationContext.Current;
        }

        /// Execute callback on UI thread
        public static void Synchronize(Action callback)
        {
            // Post is asynchronous, so the callback runs later and the caller does not wait for
            // it.
            if (_context != null)
                _context.Post(x => callback.Invoke(), null);
            else
                callback.Invoke();  // only for unit tests
        }
    }
}
