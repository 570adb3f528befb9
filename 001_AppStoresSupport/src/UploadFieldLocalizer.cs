/*
 * Swaps the sibling order of the input field and the upload button on Awake and on each I2
 * localize event. The button goes first for Arabic and the field goes first for every other
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switch the upload field and upload button's siblings order for some functionality
/// </summary>
public class UploadFieldLocalizer : MonoBehaviour {
    [SerializeField]
    private Transform inputFieldTransform;
    [SerializeField]
    private Transform uploadButtonTransform;

    private void Awake() {
        // OnDestroy removes this handler, so the static event stops calling this object once it is
        // destroyed.
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLocalize;
        OnLocalize();
    }

    public void OnDestroy() {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    protected virtual void OnLocalize() {
        if (LocalizeHandler.Instance.CurrentLanguage == GameLanguages.Arabic) {
            inputFieldTransform.SetSiblingIndex(1);
            uploadButtonTransform.SetSiblingIndex(0);
        }
        else {
            inputFieldTransform.SetSiblingIndex(0);
            uploadButtonTransform.SetSiblingIndex(1);
        }
    }
}
