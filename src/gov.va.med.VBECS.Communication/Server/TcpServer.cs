/*
 * Listens on one endpoint and runs each accepted connection as a ServerClient with its own receive
 * loop, keyed by id in a concurrent map so Stop can close them all. Start builds a fresh listener
 * each time, so the server can be stopped and started again. Neither the accept loop nor the
 * client loops are awaited; they report back only through the events.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using gov.va.med.VBECS.Communication.Common;

namespace gov.va.med.VBECS.Communication.Server
{
    /// <summary>
    /// Accepts TCP clients in the background; each one reads MLLP frames until its peer closes.
    /// </summary>
    internal class TcpServer : IServer
    {
        private readonly IPEndPoint _endPoint;
        private readonly ConcurrentDictionary<long, ServerClient> _clients = new ConcurrentDictionary<long, ServerClient>();
        private TcpListener _listener;
        /// <summary>
        /// Incremented atomically and never reset, so ids start at 1 and keep rising across
        /// restarts.
        /// </summary>
        private long _lastClientId;

        public TcpServer(IPEndPoint endPoint)
        {
            _endPoint = endPoint;
        }

        public event EventHandler<ThreadExceptionEventArgs> FatalErrorOccured;
        public event EventHandler<ClientDummyEventArgs> ClientConnected;
        public event EventHandler<ClientDummyEventArgs> ClientDisconnected;

        public void Start()
        {
            _listener = new TcpListener(_endPoint);
            _listener.Start();
            // The loop gets this listener as an argument so it can later tell whether it is still
            // the current one.
            _ = accept_clients(_listener);
        }

        public void Stop()
        {
            // The listener is cleared first, so the accept loop knows its failure comes from Stop.
            var listener = _listener;
            _listener = null;
            // Null-conditional, so Stop before any Start does nothing.
            listener?.Stop();
            // Closing a client ends its receive loop, whose continuation removes it from the map;
            // enumerating the concurrent map meanwhile doesn't throw.
            foreach (var client in _clients.Values)
            {
                client.Close();
            }
        }

        private async Task accept_clients(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    var client = new ServerClient(Interlocked.Increment(ref _lastClientId), await listener.AcceptTcpClientAsync());
                    _clients[client.Id] = client;
                    // Raised before the receive loop starts, so a handler can subscribe to the
                    // client's MessageReceived without missing its first message.
                    ClientConnected?.Invoke(this, new ClientDummyEventArgs(client));
                    // The continuation runs whether the loop completes or faults, so every client
                    // is removed and reported as disconnected.
                    _ = client.receive_messages().ContinueWith(t => client_closed(client));
                }
            }
            catch (Exception e)
            {
                // After Stop, or after a restart replaced the listener, this is false and the
                // accept failure caused by stopping is dropped.
                if (listener == _listener)
                {
                    FatalErrorOccured?.Invoke(this, new ThreadExceptionEventArgs(e));
                }
            }
        }

        private void client_closed(ServerClient client)
        {
            _clients.TryRemove(client.Id, out _);
            ClientDisconnected?.Invoke(this, new ClientDummyEventArgs(client));
        }
    }
}
