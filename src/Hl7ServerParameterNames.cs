/*
 * Exposes HL7 service settings as static properties; each access runs a new settings lookup under
 * the Hl7Service application name, with GetValue converting the value to string or int.
 */
namespace VBECS.Services.Common
{
    public class Hl7ServerParameterNames
    {
        public static string VBECS_EmailAlertAddress => gov.va.med.vbecs.Common.AppServices.GlobalContext.Instance().AppSettingsReader.GetValue<string>(gov.va.med.vbecs.Common.Configuration.ApplicationNames.Hl7Service, "VBECS_EmailAlertAddress");

        public static int VBECS_AckTimeout => gov.va.med.vbecs.Common.AppServices.GlobalContext.Instance().AppSettingsReader.GetValue<int>(gov.va.med.vbecs.Common.Configuration.ApplicationNames.Hl7Service, "VBECS_AckTimeout");

        public static int VBECS_ReTransmitAttempts => gov.va.med.vbecs.Common.AppServices.GlobalContext.Instance().AppSettingsReader.GetValue<int>(gov.va.med.vbecs.Common.Configuration.ApplicationNames.Hl7Service, "VBECS_ReTransmitAttempts");

        /// <summary>
        /// Read here as an int under the Hl7Service scope, unlike the unscoped VBECS_EndPoint that
        /// InterfaceServer reads as an endpoint object.
        /// </summary>
        public static int VBECS_EndPoint => gov.va.med.vbecs.Common.AppServices.GlobalContext.Instance().AppSettingsReader.GetValue<int>(gov.va.med.vbecs.Common.Configuration.ApplicationNames.Hl7Service, "VBECS_EndPoint");
    }
}
