using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Welnevan
{
    public static class TaskUtils
    {
        /// <summary>
        /// A task that has already finished, for methods with nothing to wait for (net48 has no
        /// Task.CompletedTask).
        /// </summary>
        public static readonly Task CompletedTask = Task.FromResult(true);

        /// <summary>
        /// The synchronization context of the UI thread, set by the application. While none is
        /// set, UI actions run on the calling thread.
        /// </summary>
        public static SynchronizationContext UIContext { get; set; }

        /// <summary>
        /// Runs the action on the UI thread and waits for it; an exception it throws is rethrown
        /// here.
        /// </summary>
        public static void RunOnUIThread(Action action)
        {
            var ui = UIContext;
            if (ui == null || ui == SynchronizationContext.Current)
            {
                action();
                return;
            }
            ExceptionDispatchInfo error = null;
            ui.Send(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            }, null);
            error?.Throw();
        }

        /// <summary>
        /// Queues the action on the UI thread; the task ends when it has run, faulted if it threw.
        /// On the UI thread (or with no UI context) the action runs at once.
        /// </summary>
        public static Task RunOnUIThreadAsync(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            SendOrPostCallback run = _ =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            };
            var ui = UIContext;
            if (ui == null || ui == SynchronizationContext.Current)
                run(null);
            else
                ui.Post(run, null);
            return done.Task;
        }
    }
}
