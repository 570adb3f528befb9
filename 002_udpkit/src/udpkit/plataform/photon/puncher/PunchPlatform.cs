/*
 * Adapts the .NET platform for punch-through: ordinary sockets are created as PunchSocket,
 * sessions are tagged as punch-through, and broadcast sockets come from the base socket factory.
 */
using UdpKit;

namespace udpkit.plataform.photon.puncher
{
    /* Class with all specific photon plataform operations */
    internal class PunchPlatform : DotNetPlatform
    {
        internal override UdpPlatformSocket CreateSocket(bool ipv6)
        {
            return new PunchSocket(this, ipv6);
        }

        internal override UdpSessionSource GetSessionSource()
        {
            return UdpSessionSource.PunchThrough;
        }

        /// <summary>
        /// Calling base.CreateSocket means broadcast traffic skips PunchSocket's Photon routing;
        /// Bind runs only when bind is true.
        /// </summary>
        internal override UdpPlatformSocket CreateBroadcastSocket(UdpEndPoint endpoint, bool bind = true)
        {
            UdpPlatformSocket socket = base.CreateSocket(endpoint.IPv6);
            if (bind)
                socket.Bind(endpoint);
            socket.Broadcast = true;
            return socket;
        }
    }
}
