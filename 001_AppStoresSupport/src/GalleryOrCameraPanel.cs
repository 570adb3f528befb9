using System;
using UnityEngine;

/// <summary>
/// Asks where a medium comes from, the gallery or the camera, over a panel that cannot be used
/// meanwhile.
/// </summary>
public class GalleryOrCameraPanel : MonoBehaviour
{
    public static GalleryOrCameraPanel Instance;

    [SerializeField] private GameObject panel = null;

    private CanvasGroup parentPanel;
    private Action<MEDIA_SOURCE> onSourceChosen;

    private void Awake()
    {
        Instance = this;
        panel.SetActive(false);
    }

    /// <summary>
    /// Shows the choice; parentPanel, which may be null, is not interactable until it is made.
    /// </summary>
    public void Show(CanvasGroup parentPanel, Action<MEDIA_SOURCE> onSourceChosen)
    {
        this.parentPanel = parentPanel;
        this.onSourceChosen = onSourceChosen;
        if (parentPanel != null)
        {
            parentPanel.interactable = false;
        }
        panel.SetActive(true);
    }

    public void ChooseGallery()
    {
        Choose(MEDIA_SOURCE.GALLERY);
    }

    public void ChooseCamera()
    {
        Choose(MEDIA_SOURCE.CAMERA);
    }

    /// <summary>
    /// Closes the choice without choosing.
    /// </summary>
    public void Cancel()
    {
        panel.SetActive(false);
        if (parentPanel != null)
        {
            parentPanel.interactable = true;
        }
        onSourceChosen = null;
    }

    private void Choose(MEDIA_SOURCE source)
    {
        Action<MEDIA_SOURCE> chosen = onSourceChosen;
        Cancel();
        if (chosen != null)
        {
            chosen(source);
        }
    }
}
