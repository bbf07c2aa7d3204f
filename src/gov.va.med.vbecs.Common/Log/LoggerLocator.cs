/*
 * Returns a new console logger on every call; nothing is cached.
 */
using System;

namespace gov.va.med.vbecs.Common.Log
{
    public class LoggerLocator
    {
        public ILogger GetLogger(Type type) => new ConsoleLogger(type);
    }
}
