/*
 * One entry in a scene list: Setup shows a localized name and icon and locks the entry when a
 * product id is given whose PlayerPrefs value is not 1. Selecting an unlocked entry stores its
 * name as GameManager.SelectedScene; selecting a locked one opens the unlock payment panel for
 * that product.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneSelectionButton : FButton {
    public CustomLocalizer levelNameLocalizer;
    public Image levelIcon;
    public GameObject lockGO;
    private string productID;

    public void Setup(string name, Sprite icon, string productID = null) {
        SetName(name);
        SetIcon(icon);
        SetLock(productID);
    }

    void SetIcon(Sprite icon) {
        levelIcon.sprite = icon;
    }

    void SetName(string name) {
        levelNameLocalizer.UpdateLocalizedInput(0, name);
    }


    private void SetLock(string productID) {
        this.productID = productID;
        if(!string.IsNullOrEmpty(productID)) {
            // A missing key reads as 0, so a product never recorded stays locked.
            bool isUnlocked = PlayerPrefs.GetInt(productID, 0) == 1;
            if(isUnlocked == false) {
                lockGO.SetActive(true);
            } else {
                lockGO.SetActive(false);
            }
        } else {
            lockGO.SetActive(false);
        }
    }

    public override void HandleSubmit() {
        GameManager.SelectedScene = levelNameLocalizer.inputs[0].content;
    }

    public override void OnSelect(BaseEventData eventData) {
        if (!lockGO.activeSelf) {
            base.OnSelect(eventData);
            HandleSubmit();
        } else {
            UIManager.Instance.GetPanel<SceneUnlockPaymentPanel>().Open(productID);
        }
    }
}
