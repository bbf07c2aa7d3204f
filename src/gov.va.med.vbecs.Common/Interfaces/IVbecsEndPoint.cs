/*
 * Endpoint from configuration: the address text as written, and a parsed EndPoint for connecting.
 */
using System.Net;

namespace gov.va.med.vbecs.Common.Interfaces
{
    public interface IVbecsEndPoint
    {
        string Address { get; }

        EndPoint GetConnectionEndPoint();
    }
}
