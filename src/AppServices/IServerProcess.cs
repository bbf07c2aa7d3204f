/*
 * A named, disposable background process that runs an event processor once started.
 */
using System;

namespace VBECS.Services.Common.AppServices
{
    public interface IServerProcess : IDisposable
    {
        IEventProcessor EventProcessor { get; }

        string Name { get; }

        void Start();
    }
}
