namespace udpkit.plataform.photon.puncher
{
    internal static class StunUtils
    {
        /// <summary>
        /// A STUN message (RFC 5389) has a 20-byte header whose first two bits are zero and whose
        /// bytes 4-7 hold the magic cookie; size is the number of bytes received into the buffer.
        /// </summary>
        public static bool IsSignalingMsg(byte[] buffer, int size)
        {
            return size >= 20 && (buffer[0] & 0xC0) == 0 && ReadInt(buffer, 4) == (int)StunGlobalDefines.STUN_MAGIC_COOKIE;
        }

        public static int ReadInt(byte[] b, int i)
        {
            return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        }
    }
}
