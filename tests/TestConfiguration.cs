using System;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VBECS.Services.Common.Tests
{
    /// <summary>
    /// Points ConfigurationManager at this assembly's own configuration file instead of testhost's.
    /// </summary>
    internal static class TestConfiguration
    {
        public static readonly string ConfigFile = typeof(TestConfiguration).Assembly.Location + ".config";

        [ModuleInitializer]
        internal static void use_own_config_file() => AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", ConfigFile);
    }
}
