/*
 * Marker interface implemented by the configuration singleton; it declares no members.
 */
namespace gov.va.med.vbecs.Common.AppServices
{
    public interface IGlobalContext
    {
    }
}
