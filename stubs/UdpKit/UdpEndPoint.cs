// Stands in for UdpKit's UdpEndPoint: an IP address and a port.
using System.Net;
using System.Net.Sockets;

namespace UdpKit
{
    public struct UdpEndPoint
    {
        public IPAddress Address;
        public ushort Port;

        public UdpEndPoint(IPAddress address, ushort port) { Address = address; Port = port; }

        public bool IPv6 => Address != null && Address.AddressFamily == AddressFamily.InterNetworkV6;
    }
}
