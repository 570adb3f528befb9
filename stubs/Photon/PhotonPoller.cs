// Stands in for Photon's relay (a game server): packets sent to a relay endpoint (port 0) are
// queued and come back in this process through RecvPoll/RecvFrom, from the endpoint they were sent to.
using System;
using System.Collections.Concurrent;
using UdpKit;

namespace udpkit.platform.photon
{
    public static class PhotonPoller
    {
        static readonly ConcurrentQueue<(byte[] data, UdpEndPoint ep)> relayed = new ConcurrentQueue<(byte[], UdpEndPoint)>();

        public static int SendTo(byte[] buffer, int bytesToSend, UdpEndPoint endpoint)
        {
            relayed.Enqueue((buffer.AsSpan(0, bytesToSend).ToArray(), endpoint));
            return bytesToSend;
        }

        public static bool RecvPoll() => !relayed.IsEmpty;

        /// <summary>Returns -1 when the relay holds nothing.</summary>
        public static int RecvFrom(byte[] buffer, int bufferSize, ref UdpEndPoint endpoint)
        {
            if (!relayed.TryDequeue(out var p))
                return -1;
            int n = Math.Min(bufferSize, p.data.Length);
            Array.Copy(p.data, buffer, n);
            endpoint = p.ep;
            return n;
        }
    }
}
