using System;
using UdpKit;
using udpkit.platform.dotnet;
using SystemSocket = System.Net.Sockets.Socket;

namespace udpkit.plataform.photon.puncher
{
    /// <summary>
    /// Signalling on the game socket. Once initiated with the relay client, a binding request is
    /// answered on that socket with a binding response that carries the sender's address.
    /// </summary>
    public static class PunchAPI
    {
        const int XOR_MAPPED_ADDRESS = 0x0020;

        private static SystemSocket socket;

        public static bool Initiated { get; private set; }

        public static void InitSocket(SystemSocket systemSocket)
        {
            socket = systemSocket;
        }

        public static void Initiate(IPunchLoadBalancingClient client)
        {
            Initiated = true;
        }

        public static void RecvFrom(byte[] buffer, int size, UdpEndPoint endpoint)
        {
            if (size < 20 || (buffer[0] << 8 | buffer[1]) != (int)StunMsgType.STUN_BINDING_REQUEST)
                return;

            // XOR-MAPPED-ADDRESS: the port is XORed with the top half of the magic cookie and the
            // address with the cookie and then the transaction ID, i.e. header bytes 4 onwards.
            byte[] addr = endpoint.Address.GetAddressBytes();
            var msg = new byte[20 + 8 + addr.Length];
            Array.Copy(buffer, 4, msg, 4, 16);
            int type = (int)StunMsgType.STUN_BINDING_RESPONSE;
            msg[0] = (byte)(type >> 8);
            msg[1] = (byte)type;
            msg[3] = (byte)(msg.Length - 20);
            msg[21] = XOR_MAPPED_ADDRESS;
            msg[23] = (byte)(4 + addr.Length);
            msg[25] = (byte)(addr.Length == 4 ? 1 : 2);
            msg[26] = (byte)((endpoint.Port >> 8) ^ msg[4]);
            msg[27] = (byte)(endpoint.Port ^ msg[5]);
            for (int i = 0; i < addr.Length; i++)
                msg[28 + i] = (byte)(addr[i] ^ msg[4 + i]);

            socket.SendTo(msg, DotNetEndPoint.ToIP(endpoint));
        }
    }
}
