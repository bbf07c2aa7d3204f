/*
 * A server that also signals each time its timeout period elapses.
 */
using System;
using gov.va.med.vbecs.Common;

namespace VBECS.Services.Common.Timing
{
    public interface IServer : gov.va.med.vbecs.Common.IServer
    {
        event EventHandler<EventArgs> TimeoutElapsed;
    }
}
