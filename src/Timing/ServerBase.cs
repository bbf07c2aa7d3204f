/*
 * Base for timed servers: Start runs the subclass's do_start on a thread-pool task, and a fault in
 * that task is reported through FatalErrorOccured. Stop and Dispose cancel the shared token and
 * block until the work ends, so a subclass's loop must watch the token.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using gov.va.med.vbecs.Common.Log;

namespace VBECS.Services.Common.Timing
{
    public abstract class ServerBase : IServer, IDisposable
    {
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        /// <summary>
        /// This runs in a field initializer inside ServerBase's constructor, so the logger is for
        /// ServerBase, not the derived type.
        /// </summary>
        protected readonly ILogger Logger = LogManager.Instance().LoggerLocator.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private bool _disposed;
        private Task _task;

        public abstract event EventHandler<EventArgs> TimeoutElapsed;

        protected ServerBase(int timeOut)
        {
            TimeOut = timeOut;
        }

        public event EventHandler<ThreadExceptionEventArgs> FatalErrorOccured;

        public void Start()
        {
            // _task holds the continuation, not the work: when the work ends without a fault the
            // continuation is canceled, and the wait in Dispose sees that as an
            // OperationCanceledException.
            _task = Task.Factory.StartNew(() => { do_start(_tokenSource.Token); }, _tokenSource.Token)
                .ContinueWith((t) =>
                {
                    // InnerException gives handlers the work's own exception rather than the
                    // AggregateException wrapper.
                    FatalErrorOccured?.Invoke(this, t.Exception == null ? null : new ThreadExceptionEventArgs(t.Exception.InnerException));
                    _tokenSource.Cancel();
                    _task = null;
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        public void Stop()
        {
            // The token source is never replaced, so Stop is final; the task of any later Start is
            // canceled before it runs.
            Dispose(true);
        }

        protected abstract void do_start(CancellationToken token);

        public int TimeOut { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _tokenSource.Cancel();
                    // A fault's continuation clears _task, so the task is read once.
                    var task = _task;
                    if (task != null)
                    {
                        try
                        {
                            task.Wait();
                        }
                        catch (AggregateException e)
                        {
                            e.Handle(ex => ex is OperationCanceledException);
                        }

                        task.Dispose();
                        _task = null;
                    }
                }

                _disposed = true;
            }
        }

        ~ServerBase()
        {
            Dispose(false);
        }
    }
}
