/*
 * Base for interface servers: Start builds a communication server on the configured IP endpoint,
 * forwards its fatal errors, and routes each connecting client's messages to the subclass's
 * client_message_received. Stop shuts the server down and clears the field so a later Start can
 * create a new one. Subclasses supply the logger and the message handling, and may override the
 * endpoint.
 */
using System;
using System.Net;
using System.Threading;
using gov.va.med.vbecs.Common;
using gov.va.med.vbecs.Common.AppServices;
using gov.va.med.vbecs.Common.Log;
using gov.va.med.VBECS.Communication.Common;
using gov.va.med.VBECS.Communication.Server;

namespace VBECS.Services.Common
{
    public abstract class InterfaceServer : gov.va.med.vbecs.Common.IServer
    {
        public event EventHandler<ThreadExceptionEventArgs> FatalErrorOccured;
        /// <summary>
        /// Start and Stop test this for null to decide whether to act.
        /// </summary>
        protected gov.va.med.VBECS.Communication.Server.IServer Server;

        protected abstract ILogger get_logger();

        public void Start()
        {
            if (Server != null)
            {
                return;
            }

            // An endpoint of any other type, or null, becomes null here and is rejected below.
            var ipEndPoint = get_endpoint() as IPEndPoint;

            if (ipEndPoint == null)
            {
                throw new ApplicationException("InterfaceServer accepts only IPEndPoint");
            }

            Server = ServerFactory.CreateServer(ipEndPoint);
            // The lambda reads FatalErrorOccured when an error fires, so handlers added after
            // Start still receive it; the sender stays the inner server.
            Server.FatalErrorOccured += (sender, args) => FatalErrorOccured?.Invoke(sender, args);
            Server.ClientDisconnected += server_client_disconnected;
            Server.ClientConnected += server_client_connected;
            Server.Start();

            get_logger().Debug($"A server started (on ip: {ipEndPoint.Address}, port {ipEndPoint.Port})");
        }

        public void Stop()
        {
            if (Server == null)
            {
                return;
            }

            Server.Stop();
            Server = null;
        }

        private void server_client_connected(object sender, ClientDummyEventArgs e)
        {
            get_logger().Debug($"A new client is connected. Client Id = {e.Client.Id}");
            // The message handler is attached to each client as it connects, so messages from
            // every client reach client_message_received.
            e.Client.MessageReceived += client_message_received;
        }

        private void server_client_disconnected(object sender, ClientDummyEventArgs e)
        {
            get_logger().Debug($"A client is disconnected! Client Id = {e.Client.Id}");
        }

        protected abstract void client_message_received(object sender, MessageEventArgs e);

        protected virtual EndPoint get_endpoint()
        {
            var vbecsEndPoint = GlobalContext.Instance().AppSettingsReader.GetValue<gov.va.med.vbecs.Common.Interfaces.IVbecsEndPoint>("VBECS_EndPoint");

            try
            {
                return vbecsEndPoint.GetConnectionEndPoint();
            }
            catch (FormatException)
            {
                get_logger().Error($"Failed to create a server for this IP: {vbecsEndPoint.Address}");
                // A bare throw keeps the original stack trace after the address is logged.
                throw;
            }
        }
    }
}
