/*
 * Two-level logging contract; RecordingInterfaceServer implements it to capture log lines in
 * tests.
 */
namespace gov.va.med.vbecs.Common.Log
{
    public interface ILogger
    {
        void Debug(string message);

        void Error(string message);
    }
}
