/*
 * Process-wide singleton: the static field is built once and the private constructor blocks other
 * instances, so every caller shares one LoggerLocator.
 */
namespace gov.va.med.vbecs.Common.Log
{
    public class LogManager
    {
        private static readonly LogManager InternalInstance = new LogManager();

        private LogManager()
        {
        }

        public LoggerLocator LoggerLocator { get; } = new LoggerLocator();

        public static LogManager Instance() => InternalInstance;
    }
}
