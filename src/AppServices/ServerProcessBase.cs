/*
 * Base for server processes: Start defers to the subclass's do_start, and disposal follows the
 * standard pattern, with the finalizer calling Dispose(false).
 */
using System;

namespace VBECS.Services.Common.AppServices
{
    public abstract class ServerProcessBase : IServerProcess
    {
        /// <summary>
        /// The internal setter means only this assembly assigns the processor and name.
        /// </summary>
        public IEventProcessor EventProcessor { get; internal set; }

        public string Name { get; internal set; }

        public void Start()
        {
            do_start();
        }

        protected abstract void do_start();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        ~ServerProcessBase()
        {
            Dispose(false);
        }
    }
}
