/*
 * Interface server that logs through a console logger named after this class and writes each
 * received message at debug level, printed as "DEBUG LoggingInterfaceServer: Message received: "
 * followed by the message text.
 */
using gov.va.med.vbecs.Common.Log;
using gov.va.med.VBECS.Communication.Common;
using VBECS.Services.Common;

namespace Example
{
    public class LoggingInterfaceServer : InterfaceServer
    {
        private readonly ILogger _logger = LogManager.Instance().LoggerLocator.GetLogger(typeof(LoggingInterfaceServer));

        protected override ILogger get_logger() => _logger;

        protected override void client_message_received(object sender, MessageEventArgs e)
        {
            _logger.Debug($"Message received: {e.Message}");
        }
    }
}
