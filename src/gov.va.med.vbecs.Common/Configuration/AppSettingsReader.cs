/*
 * Both lookups pass the raw string to convert, which rejects a missing value before any
 * conversion. It then builds an endpoint object or converts the string to the requested type.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using gov.va.med.vbecs.Common.Interfaces;

namespace gov.va.med.vbecs.Common.Configuration
{
    /// <summary>
    /// Reads appSettings, or an application's NameValueSectionHandler section, of the running
    /// program's configuration file; a missing or unconvertible value throws.
    /// </summary>
    public class AppSettingsReader
    {
        public T GetValue<T>(string key) => convert<T>(key, ConfigurationManager.AppSettings[key]);

        /// <summary>
        /// The section is named after the enum member, e.g. Hl7Service; a missing section, or one
        /// not read as a NameValueCollection, yields null and so the missing-setting error.
        /// </summary>
        public T GetValue<T>(ApplicationNames application, string key) =>
            convert<T>(key, (ConfigurationManager.GetSection(application.ToString()) as NameValueCollection)?[key]);

        private static T convert<T>(string key, string value)
        {
            if (value == null)
            {
                throw new ConfigurationErrorsException($"The setting {key} is missing");
            }

            // Convert.ChangeType can't produce an interface, so endpoint settings are parsed by
            // VbecsEndPoint; casting through object lets the concrete value become T.
            if (typeof(T) == typeof(IVbecsEndPoint))
            {
                return (T)(object)new VbecsEndPoint(value);
            }

            // Invariant culture keeps number parsing independent of the machine locale: "45" as
            // int gives 45.
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
