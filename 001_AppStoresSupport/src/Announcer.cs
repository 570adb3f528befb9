using UnityEngine;

public class Announcer : MonoBehaviour // many classes will be using this to start and stop listining to some events and synch them with localization keys and show messages
{

    [SerializeField]
    internal AnnouncePanel announcePanel;

    /// <summary>
    /// Subscriptions follow the enabled state, so a disabled announcer shows nothing. Subclasses
    /// override the two hooks, which are empty here.
    /// </summary>
    void OnEnable()
    {
        StartListeningToEvents();
    }

    void OnDisable()
    {
        StopListeningToEvents();
    }
    internal virtual void StartListeningToEvents()
    {

    }

    internal virtual void StopListeningToEvents()
    {

    }

    internal virtual string GetLocalizedMsg(string I2LocalizerKey)
    {
        return I2.Loc.LocalizationManager.GetTranslation(I2LocalizerKey);
    }
}
