/*
 * A crosshair that swaps its Image sprite between a static shape and a ready-to-interact shape on
 * look events. It shows or hides by toggling the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwitcherCross : CrosshairUi
{
    [SerializeField]
    Sprite staticShape, readyForInteractoin;
    Image mainImage;
    private void Awake()
    {
        mainImage = GetComponent<Image>();
    }
    public override void Show()
    {
        mainImage.enabled = true;
    }

    public override void Hide()
    {
        mainImage.enabled = false;
    }

    protected override void OnLookingToInteractable()
    {
        mainImage.sprite = readyForInteractoin;
    }

    protected override void OnLookingToNothing()
    {
        mainImage.sprite = staticShape;
    }
}
