using System;
using System.Threading;
using System.Threading.Tasks;

namespace Scalper.Threading
{
    /// <summary>
    /// Runs an action as a task on the given scheduler and tells how it ended: Error with the
    /// exception when it faults, Succeeded otherwise.
    /// </summary>
    public class Worker
    {
        private readonly TaskScheduler Scheduler;

        public event Action<Exception> Error;
        public event Action Succeeded;

        public Worker(TaskScheduler Scheduler)
        {
            this.Scheduler = Scheduler;
        }

        public void DoWork(Action action)
        {
            // LongRunning: the action may loop for the whole session, so it gets its own thread
            // instead of holding a pool thread.
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.LongRunning, Scheduler)
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        Error?.Invoke(t.Exception.GetBaseException());
                    else
                        Succeeded?.Invoke();
                }, Scheduler);
        }
    }
}
