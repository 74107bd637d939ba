/*
 * Default IThreadDispatcher: Task.Run queues work on the thread pool, and Xamarin.Essentials
 * MainThread moves actions onto the UI thread.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace QUATEZO.Base.Threading
{
    public class ThreadDispatcher : IThreadDispatcher
    {
        public Task RunInBackgroundThread(Action action)
        {
            return Task.Run(action);
        }

        public Task RunInMainThread(Action action)
        {
            return MainThread.InvokeOnMainThreadAsync(action);
        }
    }
}
