/*
 * Shows a language-specific logo on this object's Image. On Awake and on each I2 localize event,
 * it picks the Arabic sprite when the current language is Arabic and the English one otherwise.
 * Subclasses can override the two sprite properties to supply sprites from another source.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// sets the project logo within the UI element to either an Arabic leanring or English learning logo.
/// </summary>
public class LogoLocalizer : MonoBehaviour {
    protected Image companyLogoImage;

    [SerializeField] private Sprite logoSpriteAr;
    [SerializeField] private Sprite logoSpriteEn;

    protected virtual Sprite LogoSpriteAr {
        get {
            return logoSpriteAr;
        }
    }
    protected virtual Sprite LogoSpriteEn {
        get {
            return logoSpriteEn;
        }
    }

    private void Awake() {
        companyLogoImage = this.GetComponent<Image>();
        // The handler is subscribed before the first call so that later language changes also swap
        // the sprite.
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLocalize;
        OnLocalize();
    }
    public void OnDestroy() {
        // The event is static, so removing the handler here stops it from calling into a destroyed
        // object.
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }
    protected virtual void OnLocalize() {
            if (LocalizeHandler.Instance.CurrentLanguage == GameLanguages.Arabic)
            {
                companyLogoImage.sprite = LogoSpriteAr;
            }
            else
            {
                companyLogoImage.sprite = LogoSpriteEn;
            }
    }
    protected virtual void SetImageRectHeight(float newHeight) {
    }
}
