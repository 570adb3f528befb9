/*
 * A crosshair that tints its Image one colour while an interactable is looked at and another
 * colour otherwise. It shows or hides by toggling the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorChangerCross : CrosshairUi
{
    [SerializeField]
    private Color normalColor, onLookColor;
    Image crosshairImage;

    private void Awake()
    {
        crosshairImage = GetComponent<Image>();
    }

    protected override void OnLookingToInteractable()
    {
        crosshairImage.color = onLookColor;
    }

    protected override void OnLookingToNothing()
    {
        crosshairImage.color = normalColor;
    }

    public override void Show()
    {
        crosshairImage.enabled = true;
    }
    public override void Hide()
    {
        crosshairImage.enabled = false;
    }
} 
