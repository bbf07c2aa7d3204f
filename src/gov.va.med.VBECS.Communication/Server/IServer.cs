/*
 * Lets callers start and stop a socket server and watch client connects, disconnects and
 * accept-loop failures; ServerFactory returns a TcpServer as this interface.
 */
using System;
using System.Threading;
using gov.va.med.VBECS.Communication.Common;

namespace gov.va.med.VBECS.Communication.Server
{
    public interface IServer
    {
        event EventHandler<ThreadExceptionEventArgs> FatalErrorOccured;

        event EventHandler<ClientDummyEventArgs> ClientConnected;

        event EventHandler<ClientDummyEventArgs> ClientDisconnected;

        void Start();

        void Stop();
    }
}
