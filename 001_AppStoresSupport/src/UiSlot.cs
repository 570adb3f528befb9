using UnityEngine;
using UnityEngine.UI;

public class UiSlot : FButton
{
  [SerializeField] private Image iconImage;
  [SerializeField] private Image lockImage;
  protected bool isLocked;  

    /// <summary>
    /// Passing false clears the flag but leaves the lock icon shown.
    /// </summary>
    public void SetLocked(bool isLocked) {
        this.isLocked = isLocked;
        if (isLocked) {
            lockImage.enabled = true;
        }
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
    /// Locked slots open the subscribe dialog, and the base submit still runs; subclasses must
    /// check isLocked themselves.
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
