// Stand-in for Xamarin.Essentials.MainThread (the served package's netstandard build throws).
// Marshals through Xamarin.Forms' Device, i.e. the UI thread of whatever platform is installed (the host's).
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        // The task completes (or faults) once the action has run on the UI thread.
        public static Task InvokeOnMainThreadAsync(Action action)
        {
            var done = new TaskCompletionSource<object>();
            void Run()
            {
                try
                {
                    action();
                    done.SetResult(null);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }

            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(Run);
            else
                Run();
            return done.Task;
        }
    }
}
