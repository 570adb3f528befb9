/*
 * A slot button with an icon taken from GetSprite and an optional lock image; subclasses supply
 * the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSlot : FButton
{
  [SerializeField] private Image iconImage;
  [SerializeField] private Image lockImage;
  protected bool isLocked;  

    /// <summary>
    /// The lock icon shows while the slot is locked.
    /// </summary>
    public void SetLocked(bool isLocked) {
        this.isLocked = isLocked;
        lockImage.enabled = isLocked;
    }

    private void ShowLockedDialog() {
        UIManager.Instance.OpenPanel(UI_Panels.PlusSubscribeDialogPanel);
    }

    public virtual void Initialize()
    {
       iconImage.sprite = GetSprite();
    }

    protected virtual Sprite GetSprite()
    {
        return null;
    }

    /// <summary>
    /// A locked slot opens the subscribe dialog but still runs the base submit, so subclasses check
    /// isLocked themselves after calling base.
    /// </summary>
    public override void HandleSubmit()
    {
        if(isLocked)
        {
            ShowLockedDialog();
        }


        base.HandleSubmit();
    }
}
