/*
 * Starts a task without awaiting it and sends any exception to an optional logger. Tasks that are
 * already canceled or have succeeded return at once. Other tasks go to a local async function,
 * which awaits them and logs whatever they throw, including cancellation.
 */
using QUATEZO.Base.Logs;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace QUATEZO.Base.Threading
{
    public static class TaskExtensions
    {
        public static void FireAndForget(
            this Task task,
            ILogger logger = null,
            [CallerMemberName] string callingMethodName = ""
        )
        {
            async Task FireAndForgetLocal()
            {
                try
                {
                    await task;
                }
                catch (TaskCanceledException exception)
                {
                    logger?.TrackException(exception);
                }
                catch (Exception exception)
                {
                    logger?.TrackException(exception);
                }
            }

            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            // A task that has already faulted fails this test, so it still reaches the await and
            // its exception is logged. With no logger, the exception is caught and dropped.
            if (task.IsCanceled || (task.IsCompleted && !task.IsFaulted))
            {
                return;
            }

            // noinspection UnawaitedAsyncMethod
            // ReSharper disable once NotAccessedVariable -> We need the variable to avoid UnawaitedAsyncMethod message
            Task executeTask = FireAndForgetLocal();
        }
    }
}
