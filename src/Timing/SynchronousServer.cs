/*
 * Raises TimeoutElapsed every TimeOut seconds on the worker task until the shared token is
 * canceled.
 */
using System;
using System.Threading;
using gov.va.med.vbecs.Common;

namespace VBECS.Services.Common.Timing
{
    public class SynchronousServer : ServerBase
    {
        public SynchronousServer(int timeOut) : base(timeOut)
        {
        }

        public override event EventHandler<EventArgs> TimeoutElapsed;

        protected override void do_start(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                // WaitOne returns true only when cancellation signals the handle; a timeout, e.g.
                // TimeOut 30 waiting 30000 ms, returns false and fires the event.
                if (!token.WaitHandle.WaitOne(TimeOut * 1000))
                {
                    fire_timeout_elapsed_event();
                }
            }

            Console.WriteLine(@"Canceled while running.");
            token.ThrowIfCancellationRequested();
        }

        private void fire_timeout_elapsed_event()
        {
            // Handlers run on the worker thread, the next wait starts only after they return, and
            // a handler's exception faults the task.
            TimeoutElapsed?.Invoke(this, new EventArgs());
        }
    }
}
