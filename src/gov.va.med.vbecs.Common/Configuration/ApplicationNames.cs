namespace gov.va.med.vbecs.Common.Configuration
{
    /// <summary>
    /// Each name is the name of the application's own section in the configuration file.
    /// </summary>
    public enum ApplicationNames
    {
        Hl7Service
    }
}
