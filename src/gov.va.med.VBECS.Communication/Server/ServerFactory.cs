/*
 * Hides the internal TcpServer behind IServer; each call builds a new, unstarted server.
 */
using System.Net;

namespace gov.va.med.VBECS.Communication.Server
{
    public static class ServerFactory
    {
        public static IServer CreateServer(IPEndPoint endPoint) => new TcpServer(endPoint);
    }
}
