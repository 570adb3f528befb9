using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Material mode for the room's author: the material chosen in the materials panel
/// (BuildingSettings.SelectedMaterialID) is previewed on the surface looked at and applied on
/// confirm. In mass edit, held or toggled, every surface sharing the looked-at one's CommonID
/// changes with it.
/// </summary>
public class MaterialModeHelper
{
    private MaterialBuildController _input;
    private EditableMaterial _previewedMaterial;
    private bool _massEditToggled;

    public void SetController(MaterialBuildController controller)
    {
        _input = controller;
    }

    public void UpdateHelper()
    {
        if (_input.OpenMaterialPressed && !InputManager.Instance.ButtonCooldown)
        {
            InputManager.Instance.ButtonCooldown = true;
            UIManager.Instance.OpenPanel(UI_Panels.MaterialsPanel);
        }

        if (!PlayerManager.Instance.IsMaterialMode)
        {
            return;
        }

        if (_input.ToggleMassEdit)
        {
            _massEditToggled = !_massEditToggled;
        }

        if (_input.Apply)
        {
            ApplyMaterial();
        }

        if (_input.Cancel)
        {
            if (_previewedMaterial != null)
            {
                RevertToDefaultMaterial(_previewedMaterial);
            }
            PlayerManager.Instance.SetIsMaterialMode(false);
        }
    }

    public void PreviewMaterial(EditableMaterial target)
    {
        _previewedMaterial = target;
        List<EditableMaterial> targets = GetTargets(target);
        for (int i = 0; i < targets.Count; i++)
        {
            targets[i].PreviewMaterial(GameManager.BuildingSettings.SelectedMaterialID);
        }
    }

    public void RevertToDefaultMaterial(EditableMaterial target)
    {
        List<EditableMaterial> targets = GetTargets(target);
        for (int i = 0; i < targets.Count; i++)
        {
            targets[i].RevertToDefaultMaterial();
        }
        if (_previewedMaterial == target)
        {
            _previewedMaterial = null;
        }
    }

    /// <summary>
    /// Applies the selected material to the previewed surface (and its mass-edit group) and saves.
    /// </summary>
    public void ApplyMaterial()
    {
        if (_previewedMaterial == null)
        {
            return;
        }
        List<EditableMaterial> targets = GetTargets(_previewedMaterial);
        for (int i = 0; i < targets.Count; i++)
        {
            targets[i].ApplyMaterial(GameManager.BuildingSettings.SelectedMaterialID);
        }
        SaveManager.UpdateSaveData();
    }

    private List<EditableMaterial> GetTargets(EditableMaterial target)
    {
        List<EditableMaterial> targets = new List<EditableMaterial>();
        if (_massEditToggled || _input.MassEditMaterial)
        {
            EditableMaterial[] all = Object.FindObjectsOfType<EditableMaterial>();
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].CommonID == target.CommonID)
                {
                    targets.Add(all[i]);
                }
            }
        }
        else
        {
            targets.Add(target);
        }
        return targets;
    }
}
