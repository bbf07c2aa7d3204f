/*
 * Drives a RecordingInterfaceServer through real loopback sockets and asserts on the lines it
 * records. The first test sends two framed messages on one connection, waits for both and the
 * disconnect, then checks that Stop closes the port and a second Start reopens it. The second
 * covers Start's branches: a non-IP endpoint, a repeated Start, and a configured address that
 * can't be parsed.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace VBECS.Services.Common.Tests
{
    public class InterfaceServerTests
    {
        /// <summary>
        /// The client connects here, so it has to be the port the server is configured to listen
        /// on.
        /// </summary>
        private const int Port = 57305;

        [Fact]
        public void receives_messages_and_logs_clients_until_stopped_and_restarted()
        {
            var server = new RecordingInterfaceServer();
            server.Start();
            try
            {
                using (var client = new TcpClient("127.0.0.1", Port))
                {
                    // Two frames in one write: \v is the start byte and \x1c\r ends each frame, so
                    // the \r inside the first frame stays in its text, as asserted below.
                    client.GetStream().Write(Encoding.UTF8.GetBytes("\vMSH|first\rPID|1\x1c\r\vMSH|second\x1c\r"));
                    // Waiting inside the using keeps the connection open until both messages
                    // arrive; disposing the client then causes the disconnect awaited next.
                    wait_until(() => server.Lines.Count(l => l.StartsWith("MESSAGE")) == 2);
                }
                wait_until(() => server.Lines.Contains("DEBUG A client is disconnected! Client Id = 1"));

                Assert.Equal(new[] { "MESSAGE MSH|first\rPID|1", "MESSAGE MSH|second" }, server.Lines.Where(l => l.StartsWith("MESSAGE")));
                Assert.Contains("DEBUG A new client is connected. Client Id = 1", server.Lines);

                server.Stop();
                // After Stop nothing listens on the port, so the connection is refused.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", Port));
                // A second Start on the same instance must bind again; the empty using shows a
                // connection is accepted.
                server.Start();
                using (new TcpClient("127.0.0.1", Port))
                {
                }
            }
            finally
            {
                // In finally, so a failing assertion doesn't leave the port bound for later tests.
                server.Stop();
            }
        }

        [Fact]
        public void start_branches()
        {
            var server = new RecordingInterfaceServer { EndPointOverride = () => new DnsEndPoint("localhost", Port) };
            // A DnsEndPoint is not an IP endpoint, and Start is expected to reject it with
            // ApplicationException.
            Assert.Throws<ApplicationException>(() => server.Start());

            server.EndPointOverride = null;
            server.Start();
            // A second Start while running is expected to add no second started line, which the
            // assertion below checks.
            server.Start();
            server.Stop();
            Assert.Single(server.Lines, l => l.StartsWith("DEBUG A server started"));

            var original = File.ReadAllText(TestConfiguration.ConfigFile);
            // Breaks only the address part of the configured endpoint and refreshes the cached
            // section so the next Start reads it; the finally restores the file even if assertions
            // fail.
            File.WriteAllText(TestConfiguration.ConfigFile, original.Replace("127.0.0.1:", "bad.address:"));
            ConfigurationManager.RefreshSection("appSettings");
            try
            {
                // VbecsEndPoint splits at the last colon, so the port still parses and
                // IPAddress.Parse("bad.address") throws; Start is also expected to log that
                // address.
                Assert.Throws<FormatException>(() => server.Start());
                Assert.Contains("ERROR Failed to create a server for this IP: bad.address", server.Lines);
            }
            finally
            {
                File.WriteAllText(TestConfiguration.ConfigFile, original);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        private static void wait_until(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 20 ms and fails the test after 5 seconds instead of hanging.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), "timed out");
                Thread.Sleep(20);
            }
        }
    }
}
