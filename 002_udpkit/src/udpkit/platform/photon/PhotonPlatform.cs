using udpkit.plataform.photon.puncher;

/// <summary>
/// Photon's platform as the game starts it: the punch platform with its settings. In the global
/// namespace, since the game names these classes without a using.
/// </summary>
internal class PhotonPlatform : PunchPlatform
{
    public readonly PhotonPlatformConfig Config;

    public PhotonPlatform(PhotonPlatformConfig config)
    {
        Config = config;
    }
}
