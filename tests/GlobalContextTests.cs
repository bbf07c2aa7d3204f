/*
 * Checks that the services-level context singleton fills its service properties from the test
 * configuration file. It also checks that the server it creates is the recording test server.
 */
using VBECS.Services.Common.AppServices;
using Xunit;

namespace VBECS.Services.Common.Tests
{
    public class GlobalContextTests
    {
        [Fact]
        public void fills_the_service_properties_and_server_from_the_settings()
        {
            var context = GlobalContext.Instance();

            // Expected values are those in this assembly's own configuration file, which
            // TestConfiguration installs when the module loads.
            Assert.Equal("Test Service", context.ServiceProperties.Name);
            Assert.Equal("Test description", context.ServiceProperties.Description);
            Assert.Equal("tester", context.ServiceProperties.AccountName);
            Assert.Equal("secret", context.ServiceProperties.AccountPValue);
            Assert.IsType<RecordingInterfaceServer>(context.Server);
        }
    }
}
