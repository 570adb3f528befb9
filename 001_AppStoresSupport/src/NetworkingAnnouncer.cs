public class NetworkingAnnouncer : Announcer // manages all announcements related to networking
{
    // those will be localization keys and not actual messages
    const string I2KEY_nameIsMissing = "PleaseEnterCharName";
    const string I2KEY_sessionNameIsMissing = "PleaseEnterSessionName";
    internal override void StartListeningToEvents()
    {
        EventManager.StartListening(Events.NameIsMissing, NameIsMissing);
        EventManager.StartListening(Events.SessionNameIsMissing, SessionNameIsMissing);
    }

    /// <summary>
    /// Mirrors StartListeningToEvents handler for handler, so no subscription outlives the enabled
    /// period.
    /// </summary>
    internal override void StopListeningToEvents()
    {
        EventManager.StopListening(Events.NameIsMissing, NameIsMissing);
        EventManager.StopListening(Events.SessionNameIsMissing, SessionNameIsMissing);
    }

    void NameIsMissing()
    {
        // Passes the key, not translated text. AnnouncedMsg sets it as an I2 term, which does the
        // lookup.
        announcePanel.DisplayMessage(I2KEY_nameIsMissing);
    }

    void SessionNameIsMissing()
    {
        announcePanel.DisplayMessage(I2KEY_sessionNameIsMissing);
    }

}
