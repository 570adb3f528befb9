// Stands in for UdpKit's platform core: UdpPlatform, UdpPlatformSocket, UdpSessionSource and the
// .NET platform (DotNetPlatform, DotNetSocket) over System.Net.Sockets.
using System.Net;
using System.Net.Sockets;
using udpkit.platform.dotnet;

namespace UdpKit
{
    public enum UdpSessionSource { UdpKit, PunchThrough }

    public abstract class UdpPlatform
    {
        internal abstract UdpPlatformSocket CreateSocket(bool ipv6);
    }

    /// <summary>RecvFrom returns -1 when nothing is available.</summary>
    public abstract class UdpPlatformSocket
    {
        internal abstract UdpEndPoint EndPoint { get; }
        internal abstract bool Broadcast { set; }
        internal abstract void Bind(UdpEndPoint ep);
        internal abstract int RecvFrom(byte[] buffer, int bufferSize, ref UdpEndPoint endpoint);
        internal abstract bool RecvPoll();
        internal abstract bool RecvPoll(int timeoutInMs);
        internal abstract int SendTo(byte[] buffer, int bytesToSend, UdpEndPoint endpoint);
    }

    public class DotNetPlatform : UdpPlatform
    {
        internal override UdpPlatformSocket CreateSocket(bool ipv6) => new DotNetSocket(this, ipv6);

        internal virtual UdpSessionSource GetSessionSource() => UdpSessionSource.UdpKit;

        internal virtual UdpPlatformSocket CreateBroadcastSocket(UdpEndPoint endpoint, bool bind = true)
        {
            var socket = CreateSocket(endpoint.IPv6);
            if (bind)
                socket.Bind(endpoint);
            socket.Broadcast = true;
            return socket;
        }
    }

    public class DotNetSocket : UdpPlatformSocket
    {
        protected Socket socket;

        public DotNetSocket(DotNetPlatform platform, bool ipv6)
        {
            socket = new Socket(ipv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Blocking = false;
        }

        internal override UdpEndPoint EndPoint => DotNetEndPoint.ToUdp(socket.LocalEndPoint);

        internal override bool Broadcast { set => socket.EnableBroadcast = value; }

        internal override void Bind(UdpEndPoint ep) => socket.Bind(DotNetEndPoint.ToIP(ep));

        internal override int RecvFrom(byte[] buffer, int bufferSize, ref UdpEndPoint endpoint)
        {
            if (!socket.Poll(0, SelectMode.SelectRead))
                return -1;
            EndPoint from = new IPEndPoint(socket.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
            int n = socket.ReceiveFrom(buffer, bufferSize, SocketFlags.None, ref from);
            endpoint = DotNetEndPoint.ToUdp(from);
            return n;
        }

        internal override bool RecvPoll() => RecvPoll(0);

        internal override bool RecvPoll(int timeoutInMs) => socket.Poll(timeoutInMs * 1000, SelectMode.SelectRead);

        internal override int SendTo(byte[] buffer, int bytesToSend, UdpEndPoint endpoint) =>
            socket.SendTo(buffer, bytesToSend, SocketFlags.None, DotNetEndPoint.ToIP(endpoint));

        internal void Close() => socket.Close();
    }
}
