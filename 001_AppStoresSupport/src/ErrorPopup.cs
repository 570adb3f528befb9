using TMPro;
using UnityEngine;

/// <summary>
/// A popup with a title and a message over a panel, which cannot be used until the popup closes.
/// </summary>
public class ErrorPopup : MonoBehaviour
{
    public static ErrorPopup Instance;

    [SerializeField] private GameObject popup = null;
    [SerializeField] private TextMeshProUGUI titleText = null;
    [SerializeField] private TextMeshProUGUI messageText = null;

    private CanvasGroup hideable;

    private void Awake()
    {
        Instance = this;
        popup.SetActive(false);
    }

    /// <summary>
    /// Shows the popup; hideable, which may be null, is not interactable until Close.
    /// </summary>
    public void Show(string message, string title, CanvasGroup hideable)
    {
        this.hideable = hideable;
        titleText.text = title;
        messageText.text = message;
        if (hideable != null)
        {
            hideable.interactable = false;
        }
        popup.SetActive(true);
    }

    public void Close()
    {
        popup.SetActive(false);
        if (hideable != null)
        {
            hideable.interactable = true;
            hideable = null;
        }
    }
}
