using gov.va.med.vbecs.Common.Configuration;

namespace gov.va.med.vbecs.Common.AppServices
{
    /// <summary>
    /// Process-wide singleton giving access to the running program's configuration file.
    /// </summary>
    public class GlobalContext : IGlobalContext
    {
        private static readonly GlobalContext InternalInstance = new GlobalContext();

        private GlobalContext()
        {
        }

        public AppSettingsReader AppSettingsReader { get; } = new AppSettingsReader();

        public static GlobalContext Instance() => InternalInstance;
    }
}
