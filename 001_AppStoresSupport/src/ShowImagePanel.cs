using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the image that the looked-at images content displays, full screen (UI_Panels.ShowImage).
/// </summary>
public class ShowImagePanel : UiPanel
{
    [SerializeField] private RawImage image = null;

    public override void AfterOpen()
    {
        // The content may sit below the interactable, as in a multimedia panel.
        ImagesContent content = InteractablesSystem.CurrentlyLookedAtInteractable.GetComponentInChildren<ImagesContent>();
        image.texture = content.CurrentTexture;
    }
}
