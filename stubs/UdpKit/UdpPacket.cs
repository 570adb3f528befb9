// Stands in for UdpKit's UdpPacket: a byte buffer with a read/write position, through which
// protocol tokens write and read their fields.
using System;
using System.Text;

namespace UdpKit
{
    public class UdpPacket
    {
        internal byte[] Data;
        internal int Position;

        public UdpPacket() : this(new byte[64]) { }
        internal UdpPacket(byte[] data) { Data = data; }

        void WriteBytes(byte[] b)
        {
            if (Position + b.Length > Data.Length) Array.Resize(ref Data, Math.Max(Data.Length * 2, Position + b.Length));
            b.CopyTo(Data, Position);
            Position += b.Length;
        }

        byte[] ReadBytes(int n)
        {
            var b = Data.AsSpan(Position, n).ToArray();
            Position += n;
            return b;
        }

        /// <summary>A 4-byte length (-1 for null), then the UTF-8 bytes.</summary>
        public void WriteString(string value)
        {
            var b = value == null ? null : Encoding.UTF8.GetBytes(value);
            WriteBytes(BitConverter.GetBytes(b?.Length ?? -1));
            if (b != null) WriteBytes(b);
        }

        public string ReadString()
        {
            int n = BitConverter.ToInt32(ReadBytes(4));
            return n < 0 ? null : Encoding.UTF8.GetString(ReadBytes(n));
        }
    }
}
