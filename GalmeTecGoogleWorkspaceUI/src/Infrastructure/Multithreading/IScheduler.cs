/*
 * Contract for starting an InternalTask in the background and aborting it.
 */
namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Multithreading
{
    public interface IScheduler
    {
        void Start(InternalTask process);
        void Abort(InternalTask process);
    }
}
