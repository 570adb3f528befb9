// Stands in for UdpKit's .NET platform namespace: conversions between UdpEndPoint and the
// System.Net endpoints.
using System.Net;
using UdpKit;

namespace udpkit.platform.dotnet
{
    public static class DotNetEndPoint
    {
        public static IPEndPoint ToIP(UdpEndPoint ep) => new IPEndPoint(ep.Address ?? IPAddress.Any, ep.Port);

        public static UdpEndPoint ToUdp(EndPoint ep)
        {
            var ip = (IPEndPoint)ep;
            return new UdpEndPoint(ip.Address, (ushort)ip.Port);
        }
    }
}
