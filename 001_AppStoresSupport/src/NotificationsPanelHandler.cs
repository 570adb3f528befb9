using UnityEngine;

/// <summary>
/// Shows the no-connection notice while the internet connection is lost. FrameworkLoader creates
/// one when the project requires a connection, and it lives across scene loads.
/// </summary>
public class NotificationsPanelHandler : MonoBehaviour
{
    [SerializeField] private GameObject connectionLostNotice = null;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        EventManager.StartListening(Events.InternetConnectionLost, ShowNotice);
        EventManager.StartListening(Events.InternetConnectionEstablished, HideNotice);
    }

    private void Start()
    {
        // The connection may already be lost when this is created.
        connectionLostNotice.SetActive(!GameManager.InternetConnectionEstablished);
    }

    private void OnDestroy()
    {
        EventManager.StopListening(Events.InternetConnectionLost, ShowNotice);
        EventManager.StopListening(Events.InternetConnectionEstablished, HideNotice);
    }

    private void ShowNotice()
    {
        connectionLostNotice.SetActive(true);
    }

    private void HideNotice()
    {
        connectionLostNotice.SetActive(false);
    }
}
