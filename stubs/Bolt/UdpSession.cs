// Stands in for UdpKit's UdpSession: a published game session (host name, connection counts, the
// host's endpoint and its protocol token kept as bytes). BoltNetwork publishes and lists them; it lives with
// the Bolt stand-in, which reads its token.
using System;

namespace UdpKit
{
    public class UdpSession
    {
        public Guid Id { get; internal set; }
        public string HostName { get; internal set; } = "";
        public int ConnectionsCurrent { get; internal set; }
        public int ConnectionsMax { get; internal set; }
        internal UdpEndPoint EndPoint;
        internal byte[] Token;

        /// <summary>A new token read from the stored bytes through its registered class; null without one.</summary>
        public Bolt.IProtocolToken GetProtocolToken() => BoltNetwork.ReadToken(Token);
    }
}
