/*
 * Checks the HL7 parameter values read from the test configuration's Hl7Service section. It also
 * checks that asking that section for an absent key throws.
 */
using System.Configuration;
using gov.va.med.vbecs.Common.AppServices;
using gov.va.med.vbecs.Common.Configuration;
using Xunit;

namespace VBECS.Services.Common.Tests
{
    public class Hl7ServerParameterNamesTests
    {
        [Fact]
        public void reads_the_hl7_service_section()
        {
            Assert.Equal("alerts@test.org", Hl7ServerParameterNames.VBECS_EmailAlertAddress);
            Assert.Equal(45, Hl7ServerParameterNames.VBECS_AckTimeout);
            Assert.Equal(2, Hl7ServerParameterNames.VBECS_ReTransmitAttempts);
            // The same number InterfaceServerTests connects to.
            Assert.Equal(57305, Hl7ServerParameterNames.VBECS_EndPoint);
        }

        [Fact]
        public void a_missing_key_throws()
        {
            // Uses AppSettingsReader directly: a null lookup result becomes
            // ConfigurationErrorsException before any type conversion, whatever T is.
            Assert.Throws<ConfigurationErrorsException>(() => GlobalContext.Instance().AppSettingsReader.GetValue<string>(ApplicationNames.Hl7Service, "VBECS_Missing"));
        }
    }
}
