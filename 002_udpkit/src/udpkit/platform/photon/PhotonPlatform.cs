using udpkit.plataform.photon.puncher;

namespace udpkit.platform.photon
{
    /// <summary>
    /// Photon's platform as the game starts it: the punch platform with its settings.
    /// </summary>
    internal class PhotonPlatform : PunchPlatform
    {
        public readonly PhotonPlatformConfig Config;

        public PhotonPlatform(PhotonPlatformConfig config)
        {
            Config = config;
        }
    }
}
