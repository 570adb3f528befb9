/*
 * Shares one UDP socket between Photon-relayed traffic and direct packets: receives try
 * PhotonPoller first and then the real socket, with STUN signaling packets diverted to PunchAPI,
 * while sends to port 0 go through PhotonPoller.
 */
using UdpKit;

namespace udpkit.plataform.photon.puncher
{
    internal class PunchSocket : DotNetSocket
    {
        public PunchSocket(DotNetPlatform platform, bool ipv6) : base(platform, ipv6)
        {
            // Gives PunchAPI the underlying socket so the punch code can use the same socket as
            // UdpKit.
            PunchAPI.InitSocket(socket);
        }

        internal override void Bind(UdpEndPoint ep)
        {
            base.Bind(ep);
        }

        internal override int RecvFrom(byte[] buffer, int bufferSize, ref UdpEndPoint endpoint)
        {
            var recv = udpkit.platform.photon.PhotonPoller.RecvFrom(buffer, bufferSize, ref endpoint);

            // -1 means PhotonPoller had nothing, so the real socket is read instead.
            if (recv == -1)
            {
                recv = base.RecvFrom(buffer, bufferSize, ref endpoint);
                if (recv != -1)
                {
                    // Signaling packets are consumed by PunchAPI and reported as -1, so UdpKit
                    // never handles them as game data.
                    if (PunchAPI.Initiated && StunUtils.IsSignalingMsg(buffer, recv))
                    {
                        PunchAPI.RecvFrom(buffer, recv, endpoint);
                        return -1;
                    }
                }
            }

            return recv;
        }

        internal override bool RecvPoll()
        {
            return RecvPoll(0);
        }

        internal override bool RecvPoll(int timeoutInMs)
        {
            // Short-circuits: when PhotonPoller has data the socket is not polled, so no timeout
            // is waited.
            return udpkit.platform.photon.PhotonPoller.RecvPoll() || base.RecvPoll(timeoutInMs);
        }

        internal override int SendTo(byte[] buffer, int bytesToSend, UdpEndPoint endpoint)
        {
            // Endpoints with port 0 are sent through PhotonPoller; every other endpoint goes out
            // on the socket.
            if (endpoint.Port == 0)
            {
                return udpkit.platform.photon.PhotonPoller.SendTo(buffer, bytesToSend, endpoint);
            }
            return base.SendTo(buffer, bytesToSend, endpoint);
        }
    }
}
