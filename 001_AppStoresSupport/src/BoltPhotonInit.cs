/*
 * Runs as a Bolt global behaviour: on wake it starts a country lookup, passes the character name
 * to Dissonance, keeps the screen awake and sets Photon as Bolt's UDP platform, and when Bolt
 * starts it registers the room token class.
 */
using UnityEngine;
using System.Collections;
using Bolt;
using udpkit.platform.photon;

[BoltGlobalBehaviour]
public class BoltPhotonInit : GlobalEventListener {
    public static string currentCountry = "SA";


    void Awake() {
        StartCoroutine(CheckCountry());
        Dissonance.DissonanceComms.LocalPlayerNameAtStart = GameManager.CurrentCharacterName;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        var config = new PhotonPlatformConfig();
        config.MaxConnections = 10;
        config.AppId = "YOUR_PHOTON_APP_ID";
        config.RegionMaster = "eu";
        config.UsePunchThrough = true;
        BoltLauncher.SetUdpPlatform(new PhotonPlatform(config));
    }

    public override void BoltStartBegin() {
        BoltNetwork.RegisterTokenClass<RoomProtocolToken>();
    }

    public IEnumerator CheckCountry() {
        WWW www = new WWW("http://ipinfo.io/country");

        yield return www;

        // Only a two-letter reply replaces the default, so an empty, failed or longer reply keeps
        // "SA".
        if (www.text.Trim().ToUpper().Length == 2) {
            currentCountry = www.text.Trim().ToUpper();
        }
        www.Dispose();
    }
}
