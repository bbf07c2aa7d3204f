/*
 * Extends the shared global context with this service's properties and its configured server.
 */
namespace VBECS.Services.Common.AppServices
{
    public interface IGlobalContext : gov.va.med.vbecs.Common.AppServices.IGlobalContext
    {
        ServiceProperties ServiceProperties { get; }

        gov.va.med.vbecs.Common.IServer Server { get; }
    }
}
