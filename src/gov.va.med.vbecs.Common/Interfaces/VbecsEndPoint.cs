using System.Net;

namespace gov.va.med.vbecs.Common.Interfaces
{
    /// <summary>
    /// Made from a setting written address:port; the address is parsed only by
    /// GetConnectionEndPoint, which throws FormatException for a malformed one.
    /// </summary>
    public class VbecsEndPoint : IVbecsEndPoint
    {
        private readonly int _port;

        public VbecsEndPoint(string value)
        {
            var colon = value.LastIndexOf(':');
            Address = value.Substring(0, colon);
            _port = int.Parse(value.Substring(colon + 1));
        }

        public string Address { get; }

        public EndPoint GetConnectionEndPoint() => new IPEndPoint(IPAddress.Parse(Address), _port);
    }
}
