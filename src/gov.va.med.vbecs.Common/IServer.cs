/*
 * Start and stop contract whose only event reports fatal errors.
 */
using System;
using System.Threading;

namespace gov.va.med.vbecs.Common
{
    public interface IServer
    {
        event EventHandler<ThreadExceptionEventArgs> FatalErrorOccured;

        void Start();

        void Stop();
    }
}
