/*
 * Contract for a handler that takes string arguments and returns a string.
 */
namespace VBECS.Services.Common.AppServices
{
    public interface IEventProcessor
    {
        string Process(string[] args);
    }
}
