namespace udpkit.plataform.photon.puncher
{
    /*   ENUMS AND CONSTANS TO SUPPORT STUN     */
    
    enum StunGlobalDefines
    {
        /// <summary>
        /// Fixed values from the STUN standard. Message headers and fingerprints are checked
        /// against them, so changing either means real STUN or signalling messages are no longer
        /// recognised.
        /// </summary>
        STUN_MAGIC_COOKIE = 0x2112A442,
        STUN_XOR_FINGERPRINT = 0x5354554E,
    }
}
