namespace udpkit.platform.photon
{
    /// <summary>
    /// Settings of the Photon platform: the app, its region, the connection limit and whether punch
    /// through is used.
    /// </summary>
    public class PhotonPlatformConfig
    {
        public int MaxConnections;
        public string AppId;
        public string RegionMaster;
        public bool UsePunchThrough;
    }
}
