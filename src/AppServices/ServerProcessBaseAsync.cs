/*
 * Runs the subclass's token-aware work on a thread-pool task, and on disposal cancels it and
 * blocks until it ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace VBECS.Services.Common.AppServices
{
    public abstract class ServerProcessBaseAsync : ServerProcessBase
    {
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();

        private Task _task;
        private bool _disposed;

        protected abstract void do_start(CancellationToken token);

        protected override void do_start()
        {
            // The token also goes to StartNew, so a source that is already canceled keeps the work
            // from starting at all.
            _task = Task.Factory.StartNew(() => { do_start(_tokenSource.Token); }, _tokenSource.Token);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Cancel only signals, so the work must check the token itself; the Wait below
                    // lasts until it does.
                    _tokenSource.Cancel();
                    if (_task != null)
                    {
                        try
                        {
                            _task.Wait();
                        }
                        catch (AggregateException e)
                        {
                            // Handle rethrows any inner exception that is not a cancellation, so
                            // real failures from the work surface from Dispose.
                            e.Handle(ex => ex is OperationCanceledException);
                        }

                        _task.Dispose();
                        _task = null;
                    }
                }

                _disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
