using gov.va.med.vbecs.Common;
using gov.va.med.vbecs.Common.AppServices;

namespace VBECS.Services.Common.AppServices
{
    /// <summary>
    /// Process-wide singleton holding the service properties and server.
    /// </summary>
    public class GlobalContext
    {
        private static readonly object LocatorLock = new object();
        private static volatile GlobalContext _internalInstance;

        public ServiceProperties ServiceProperties { get; private set; }
        public IServer Server { get; private set; }

        protected GlobalContext()
        {
        }

        public static GlobalContext Instance()
        {
            // Double-checked locking; volatile makes the unlocked read see a fully constructed
            // instance.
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
