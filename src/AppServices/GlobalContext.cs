/*
 * Keeps one process-wide GlobalContext that reads the service's name, description, account values
 * and a server type name from application settings, then creates that server by reflection.
 * Instance builds it lazily on first call, and every later call returns the same object.
 */
using System;
using gov.va.med.vbecs.Common;
using gov.va.med.vbecs.Common.AppServices;

namespace VBECS.Services.Common.AppServices
{
    public class GlobalContext : IGlobalContext
    {
        private static readonly object LocatorLock = new object();
        private static volatile GlobalContext _internalInstance;

        public ServiceProperties ServiceProperties { get; private set; }
        public IServer Server { get; private set; }

        protected GlobalContext()
        {
            // Settings come from the gov.va.med.vbecs.Common GlobalContext, which must be usable
            // before this constructor runs.
            var settings = gov.va.med.vbecs.Common.AppServices.GlobalContext.Instance().AppSettingsReader;
            ServiceProperties = new ServiceProperties
            {
                Name = settings.GetValue<string>("VBECS_ServiceName"),
                Description = settings.GetValue<string>("VBECS_ServiceDescription"),
                AccountName = settings.GetValue<string>("VBECS_ServiceAccountName"),
                AccountPValue = settings.GetValue<string>("VBECS_ServiceAccountPValue")
            };
            // Passing true makes Type.GetType throw if the configured name does not resolve, and
            // the cast throws if the created object is not an IServer.
            Server = (IServer)Activator.CreateInstance(Type.GetType(settings.GetValue<string>("VBECS_Server"), true));
        }

        public static GlobalContext Instance()
        {
            // Double-checked locking: the volatile read skips the lock once the instance is built,
            // and the second check under the lock stops two racing threads from each constructing
            // one.
            if (_internalInstance != null)
            {
                return _internalInstance;
            }

            lock (LocatorLock)
            {
                if (_internalInstance == null)
                {
                    _internalInstance = new GlobalContext();
                }
            }
            return _internalInstance;
        }
    }
}
