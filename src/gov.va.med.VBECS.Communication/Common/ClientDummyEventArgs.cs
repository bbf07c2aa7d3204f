/*
 * Carries a ServerClient to ClientConnected and ClientDisconnected handlers; TcpServer passes the
 * same instance to both events for one connection.
 */
using System;
using gov.va.med.VBECS.Communication.Server;

namespace gov.va.med.VBECS.Communication.Common
{
    public class ClientDummyEventArgs : EventArgs
    {
        public ClientDummyEventArgs(ServerClient client)
        {
            Client = client;
        }

        public ServerClient Client { get; }
    }
}
