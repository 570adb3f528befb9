/*
 * Lets an author preview and apply library materials on chosen renderer slots of an object.
 * EditableMaterial turns a material ID into a Resources path through BuildingSettings, loads that
 * material, and passes it to each MaterialChangeTarget. Each target copies textures, colour and a
 * fixed set of shader properties into per-renderer material instances; the asset itself is never
 * swapped in. Previews follow look enter and exit through PlayerManager.MaterialModeHelper.
 * Applying also makes the result the new default, flags the object as user generated and stores
 * the ID for saving. If the object was edited, Initialize reapplies the saved ID on load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MaterialChangeTarget
{
    public Renderer targetRenderer;
    public Renderer[] additionalTargetRenderer;
    public int materialIndex;
    public Material defaultMat;
    public bool normalToDetail;
    public float detailNormalTilingMultiplier = 1;

    /// <summary>
    /// These property names are those of Unity's built-in Standard shader, and CopyMaterial reads
    /// and writes all of them on both materials.
    /// </summary>
    private const string GlossMapScaleID = "_GlossMapScale";
    private const string GlossValueID = "_Glossiness";
    private const string MetalValueID = "_Metallic";
    private const string MetalGlossMapID = "_MetallicGlossMap";
    private const string DetailNormalMapID = "_DetailNormalMap";
    private const string NormalMapID = "_BumpMap";

    /// <summary>
    /// The material need to get the values of the target object
    /// Make sure the shader is the same
    /// </summary>
    public void PreviewMaterial(Material material)
    {
        // A scratch material is built on the shader the target slot already uses, so the copied
        // properties are set on that same shader.
        Material standardShaderMaterial = new Material(targetRenderer.materials[materialIndex].shader);
        CopyMaterial(material, standardShaderMaterial);
        targetRenderer.materials[materialIndex] = new Material(standardShaderMaterial);

        CopyMaterial(standardShaderMaterial, targetRenderer.materials[materialIndex]);

        // Additional renderers reuse the same materialIndex, so each of them needs at least
        // materialIndex + 1 material slots.
        if (additionalTargetRenderer.Length > 0)
        {
            for (int i = 0; i < additionalTargetRenderer.Length; i++)
            {

                additionalTargetRenderer[i].materials[materialIndex] = new Material(standardShaderMaterial);
                CopyMaterial(standardShaderMaterial, additionalTargetRenderer[i].materials[materialIndex]);
            }
        }
    }
    /// <summary>
    /// After previewing, defaultMat is replaced with a copy carrying the new properties. As a
    /// result, a later RevertToDefault restores the applied look, not the original one. defaultMat
    /// must already be assigned, because new Material(defaultMat) clones it.
    /// </summary>
    public void ApplyMaterial(Material material)
    {
        PreviewMaterial(material);
        Material newDefault = new Material(defaultMat);
        CopyMaterial(material, newDefault);
        defaultMat = newDefault;
    }
    /// <summary>
    /// Reverting copies properties into the existing material instances instead of creating new
    /// ones.
    /// </summary>
    public void RevertToDefault()
    {
        CopyMaterial(defaultMat, targetRenderer.materials[materialIndex]);
        if (additionalTargetRenderer.Length > 0)
        {
            for (int i = 0; i < additionalTargetRenderer.Length; i++)
            {
                CopyMaterial(defaultMat, additionalTargetRenderer[i].materials[materialIndex]);
            }
        }
    }
    /// <summary>
    /// mainTextureScale comes from the target renderer's current slot, not from the source, so the
    /// object's own tiling survives material changes. The detail normal tiling is set to the
    /// multiplier on both axes; for example, a multiplier of 2 gives (2, 2).
    /// </summary>
    private void CopyMaterial(Material source, Material target)
    {
        target.mainTexture = source.mainTexture;
        target.color = source.color;
        target.mainTextureScale = targetRenderer.materials[materialIndex].mainTextureScale;
        target.SetFloat(GlossMapScaleID, source.GetFloat(GlossMapScaleID));
        target.SetFloat(GlossValueID, source.GetFloat(GlossValueID));
        target.SetFloat(MetalValueID, source.GetFloat(MetalValueID));
        target.SetTexture(MetalGlossMapID, source.GetTexture(MetalGlossMapID));
        // normalToDetail chooses which slot is copied: the detail normal map or the main normal
        // map. The other slot is left untouched.
        if (normalToDetail)
        {
            target.SetTexture(DetailNormalMapID, source.GetTexture(DetailNormalMapID));
            target.SetTextureScale(DetailNormalMapID, Vector2.one * detailNormalTilingMultiplier);
        }
        else
        {
            target.SetTexture(NormalMapID, source.GetTexture(NormalMapID));
        }
    }
}

public class MaterialLibraryIcons
{
    public string libraryName;
    public List<Sprite> icons;

    public MaterialLibraryIcons(string libraryName,List<Sprite> icons)
    {
        this.libraryName = libraryName;
        this.icons = icons;
    }
}
public class EditableMaterial : Interactable,   IInteractable, ISaveable
{
    private class EditableMaterialDataModel : DataModel
    {
        [SerializeField] private int _selectedMaterial;
        [SerializeField] private bool _isEdited;

        public EditableMaterialDataModel(EditableMaterial editable)
        {
            _selectedMaterial = editable._selectedMaterial;
            _isEdited = editable._isEdited;
        }

        public void LoadFromDataModel(EditableMaterial editable)
        {
            editable._selectedMaterial = _selectedMaterial;
            editable._isEdited = _isEdited;
        }
    }


    [SerializeField] private MaterialChangeTarget[] _targetRenderers;
    public MaterialChangeTarget[] TargetRenderers { get => _targetRenderers; set => _targetRenderers = value; }

    [SerializeField] private int _commonID = 0;
    public int CommonID => _commonID;
    private int _selectedMaterial;
    private bool _isEdited = false;


    private SaveableMonoBehaviour _saveableMonoBehaviour;
    private void Start()
    {
        Initialize();
        if(GameManager.IsAuthorMode)
        {
            if (GetComponent<Interactable>() ==null)
            {
                gameObject.AddComponent<Interactable>();
            }
        }
    }

    /// <summary>
    /// Ensures a SaveableMonoBehaviour exists before anything calls ApplyMaterial, which writes to
    /// it. If loading set _isEdited before Start, the saved material ID is applied again here.
    /// </summary>
    public void Initialize()
    {
        _saveableMonoBehaviour = GetComponent<SaveableMonoBehaviour>();
        if(_saveableMonoBehaviour == null)
        {
            _saveableMonoBehaviour = gameObject.AddComponent<SaveableMonoBehaviour>();
        }
        if (_isEdited)
        {
            ApplyMaterial(_selectedMaterial);
        }
    }
    Material previewedMaterial;
    /// <summary>
    /// A preview changes only the renderers. _selectedMaterial, _isEdited and the targets' defaults
    /// stay the same, so RevertToDefaultMaterial undoes it fully.
    /// </summary>
    public void PreviewMaterial(int materialID)
    {

        for (int i = 0; i < _targetRenderers.Length; i++)
        {
            previewedMaterial = Resources.Load<Material>(GameManager.BuildingSettings.GetMaterial(materialID).materialPath);
            _targetRenderers[i].PreviewMaterial(previewedMaterial);
        }
    }
    /// <summary>
    /// Records the ID and the edited flag so SaveToDataModel captures them. It also marks the
    /// object as user generated on its saveable component.
    /// </summary>
    public void ApplyMaterial(int materialID)
    {
        previewedMaterial = Resources.Load<Material>(GameManager.BuildingSettings.GetMaterial(materialID).materialPath);
        
        _selectedMaterial = materialID;
        _isEdited = true;
        for (int i = 0; i < _targetRenderers.Length; i++)
        {
            _targetRenderers[i].ApplyMaterial(previewedMaterial);
        }
        _saveableMonoBehaviour.isUserGenerated = true;
    }
    public void RevertToDefaultMaterial()
    {
        for (int i = 0; i < _targetRenderers.Length; i++)
        {
            _targetRenderers[i].RevertToDefault();
        }
    }


    #region Saving
    public DataModel SaveToDataModel()
    {
        return new EditableMaterialDataModel(this);
    }
    #endregion
    #region Interactables System

    public void FirstInteraction()
    {
        PlayerManager.MaterialModeHelper.ApplyMaterial();
    }

    

    /// <summary>
    /// Looking at the object asks the mode helper to preview on it. Looking away asks the helper to
    /// revert it, so an unapplied preview does not stick.
    /// </summary>
    public override void OnLookEnter()
    {
        PlayerManager.MaterialModeHelper.PreviewMaterial(this);
    }

    public override void OnLookExit()
    {
        PlayerManager.MaterialModeHelper.RevertToDefaultMaterial(this);
    }


    public void LoadFromDataModel(string data)
    {
        JsonUtility.FromJson<EditableMaterialDataModel>(data).LoadFromDataModel(this);
    }

    Interaction applyInteraction;
    #region Interactables System
    public Interaction GetInteraction1 => applyInteraction;
    public Interaction GetInteraction2 => null;
    public Interaction GetInteraction3 => null;

    /// <summary>
    /// Only the first interaction is ever offered, and only in author mode.
    /// </summary>
    public bool Interact1Check() => GameManager.IsAuthorMode == true;
    public bool Interact2Check() => false;
    public bool Interact3Check() => false;


    #endregion

    /// <summary>
    /// Puts this interactable in material mode. Its primary Apply interaction is routed to the
    /// helper and gated on author mode.
    /// </summary>
    public override void InitializeInteractions()
    {
        Mode = InteractablesSystem.InteractableMode.Material;
        Interaction1 = new Interaction("Apply", InteractionIconName.Default, FirstInteraction, InteractCheck);
    }
    #endregion

    private bool InteractCheck()
    {
        return GameManager.IsAuthorMode;
    }
}
