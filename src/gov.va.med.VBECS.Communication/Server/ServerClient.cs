/*
 * Turns one accepted TCP connection into message events: receive_messages reads until the peer
 * closes or Close is called, cutting frames out of the byte stream. The owning server starts the
 * loop only after announcing the client, and closes it through Close on Stop.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using gov.va.med.VBECS.Communication.Common;

namespace gov.va.med.VBECS.Communication.Server
{
    /// <summary>
    /// A connected client; raises MessageReceived with the text of each MLLP frame
    /// (0x0B, message, 0x1C 0x0D), in order.
    /// </summary>
    public class ServerClient
    {
        private const byte StartBlock = 0x0B;
        private const byte EndBlock = 0x1C;
        private readonly TcpClient _tcpClient;

        internal ServerClient(long id, TcpClient tcpClient)
        {
            Id = id;
            _tcpClient = tcpClient;
        }

        public long Id { get; }

        public event EventHandler<MessageEventArgs> MessageReceived;

        internal void Close() => _tcpClient.Close();

        internal async Task receive_messages()
        {
            var buffer = new byte[4096];
            var message = new MemoryStream();
            var inFrame = false;
            try
            {
                int read;
                // A read of 0 means the peer closed its end and ends the loop; frame state lives
                // outside the loop, so a frame split over several reads is still joined.
                while ((read = await _tcpClient.GetStream().ReadAsync(buffer)) > 0)
                {
                    for (var i = 0; i < read; i++)
                    {
                        // A start byte discards any unfinished frame; bytes outside a frame, such
                        // as the 0x0D after each end byte, match no branch and are dropped.
                        if (buffer[i] == StartBlock)
                        {
                            message.SetLength(0);
                            inFrame = true;
                        }
                        else if (buffer[i] == EndBlock && inFrame)
                        {
                            inFrame = false;
                            // Decoding waits for the whole frame, so a multi-byte UTF-8 character
                            // split across reads decodes intact; 0B "MSH|a" 1C 0D raises "MSH|a".
                            MessageReceived?.Invoke(this, new MessageEventArgs(Encoding.UTF8.GetString(message.ToArray())));
                        }
                        else if (inFrame)
                        {
                            message.WriteByte(buffer[i]);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The peer reset the connection or Stop closed it.
            }
            finally
            {
                _tcpClient.Close();
            }
        }
    }
}
