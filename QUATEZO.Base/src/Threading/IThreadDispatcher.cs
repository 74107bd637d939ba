/*
 * Runs actions on a background thread or on the main thread.
 */
using System;
using System.Threading.Tasks;

namespace QUATEZO.Base.Threading
{
    public interface IThreadDispatcher
    {
        Task RunInBackgroundThread(Action action);
        Task RunInMainThread(Action action);
    }
}
