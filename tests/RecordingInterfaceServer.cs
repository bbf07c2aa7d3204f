/*
 * InterfaceServer test double that is its own logger: it turns every log call and received message
 * into a prefixed line in a queue the tests read.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using gov.va.med.vbecs.Common.Log;
using gov.va.med.VBECS.Communication.Common;

namespace VBECS.Services.Common.Tests
{
    public class RecordingInterfaceServer : InterfaceServer, ILogger
    {
        /// <summary>
        /// Concurrent because socket callbacks enqueue from background threads while the test
        /// thread reads.
        /// </summary>
        public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
        public Func<EndPoint> EndPointOverride;

        protected override ILogger get_logger() => this;

        /// <summary>
        /// A set override replaces the configured endpoint; if it returns null, ?? falls back to
        /// the base endpoint too.
        /// </summary>
        protected override EndPoint get_endpoint() => EndPointOverride?.Invoke() ?? base.get_endpoint();

        protected override void client_message_received(object sender, MessageEventArgs e) => Lines.Enqueue("MESSAGE " + e.Message);

        public void Debug(string message) => Lines.Enqueue("DEBUG " + message);

        public void Error(string message) => Lines.Enqueue("ERROR " + message);
    }
}
