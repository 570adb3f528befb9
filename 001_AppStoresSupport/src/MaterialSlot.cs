/*
 * A slot for one material ID. Submitting an unlocked slot closes the materials panel, stores the
 * ID as the selected material, reruns OnLookEnter on the looked-at object and turns on material
 * mode.
 */
using UnityEngine;

public class MaterialSlot : UiSlot
{
    protected int _materialID;

    public void SetMaterialId(int matID)
    {
        _materialID = matID;
    }

    protected override Sprite GetSprite()
    {
        return GameManager.BuildingSettings.GetMaterial(_materialID).icon;
    }

    public override void HandleSubmit()
    {
        base.HandleSubmit();

        // For a locked slot, base handling opens the subscribe dialog and this return skips the
        // selection.
        if (isLocked) { return; }

        UIManager.Instance.GetPanel(UI_Panels.MaterialsPanel).Close();

        GameManager.BuildingSettings.SelectedMaterialID = _materialID;
        
        if(InteractablesSystem.CurrentlyLookedAtInteractable != null) 
        {
           InteractablesSystem.CurrentlyLookedAtInteractable.OnLookEnter();
        }

        PlayerManager.Instance.SetIsMaterialMode(true);
    }
}
