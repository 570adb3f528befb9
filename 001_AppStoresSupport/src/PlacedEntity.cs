/*
 * Holds one placeable object's build state and visuals. Initialize caches the transform, child
 * colliders and renderers, points child EntityPointers at this entity, snapshots material colors
 * and picks the layer from EntityPlaced. StartPlacement moves the entity to Ignore Raycast, hides
 * objectsToEnableOnBuild and re-snapshots colors; while it is being placed, SetCanPlace tints
 * every mesh and skinned renderer. BuildEntity plays the placement sound, sets both flags, returns
 * the entity to Default, restores the snapshot colors and shows the extra objects. The data model
 * saves the two flags and LastRootRotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlacedEntity : MonoBehaviour, ISaveable
{
    [Header("* Base Entity *")]
    [SerializeField]
    private string _entityName = default;
    [SerializeField]
    private Sprite _icon = default;

    [Header("#Entity#")]
    protected Transform _entityTransform = default;

    /// <summary>
    /// Empty until InitializeUnityComponents fills them, so the layer and color loops do nothing
    /// before Initialize.
    /// </summary>
    private Collider[] entityColliderArray = new Collider[0];
    private Renderer[] entityRenderers = new Renderer[0];
    private Rigidbody entityRigidbody = default;
    private Animator entityAnimator = default;
    protected AudioSource _entityAudioSource = default;

    public string EntityName 
    { 
        get 
        { 
            return _entityName; 
        } 
        set 
        { 
            _entityName = value; 
        } 
    }
    public Sprite Icon
    {
        get
        {
            return _icon;
        }
    }

    public Transform EntityTransform
    {
        get
        {
            return _entityTransform;
        }
    }

    public virtual Vector3 Position
    {
        get
        {
            return _entityTransform.position;
        }
    }

    public Vector3 EntityForward
    {
        get
        {
            return _entityTransform.forward;
        }
    }

    public Vector3 EntityUp
    {
        get
        {
            return _entityTransform.up;
        }
    }

    public Quaternion EntityRotation
    {
        get
        {
            return _entityTransform.rotation;
        }
    }

    public Vector3 EntityEulerAngles
    {
        get
        {
            return _entityTransform.eulerAngles;
        }
    }

    [Header("* Placed Entity *")]
    [SerializeField]
    private bool _followPlaneNormal = default;
    [TagSelector]
    [SerializeField]
    private string[] _placementTags = default;

    [HideInInspector]
    public Quaternion LastRootRotation = Quaternion.identity;
    /// <summary>
    /// Tells EntityPlacementHelper to move this instance rather than spawn a copy; StartPlacement
    /// clears it and BuildEntity sets it.
    /// </summary>
    [HideInInspector]
    public bool EntityPlaced = default;
    /// <summary>
    /// Set only by BuildEntity or by loading, so it stays true while a built entity is moved;
    /// cancelling uses it to revert rather than discard.
    /// </summary>
    [HideInInspector]
    public bool EntityBuilt = default;

    public bool FollowPlaneNormal
    {
        get
        {
            return _followPlaneNormal;
        }
    }
    public string[] PlacementTags
    {
        get
        {
            return _placementTags;
        }
    }
    /// <summary>
    /// Compared with the dot of the surface normal and the placement forward; 0.9 allows about 25.8
    /// degrees of tilt.
    /// </summary>
    [SerializeField]
    private float _maxSlopeValue = 0.9f;
    public float MaxSlopeValue
    {
        get
        {
            return _maxSlopeValue;
        }
    }

    private bool _canSnap = default;
    public bool CanSnap
    {
        get
        {
            return _canSnap;
        }
    }

    public GameObject[] objectsToEnableOnBuild;

    [SerializeField]
    private Vector3 positionOffset = Vector3.zero;
    [SerializeField]
    private Quaternion RotationOffset = Quaternion.identity;
    [SerializeField]
    private Vector3 scaleOffset = Vector3.zero;

    private BoxCollider _buildBoxCollider = default;
    public BoxCollider BuildBoxCollider
    {
        get
        {
            return _buildBoxCollider;
        }
    }

    protected bool _initialized = false;


    public void Initialize()
    {
        if (_initialized)
            return;
        // Set before the calls below because SetEntityToLayer calls Initialize again; the guard
        // makes that inner call return at once.
        _initialized = true;
        InitializeUnityComponents();
        InitializeEntityPointersScripts();
        SaveMaterialColors();
        if (!EntityPlaced)
        {
            // Unplaced entities sit on Ignore Raycast, which the placement ray and overlap mask
            // exclude, so the entity never hits itself.
            SetEntityToLayer("Ignore Raycast");
            ToggleExtraObjects(false);
        }
        else
        {
            SetEntityToLayer("Default");
            ToggleExtraObjects(true);
        }
    }

    private List<ColorList> _originalColors = new List<ColorList>();

    /// <summary>
    /// Stores one ColorList per mesh or skinned renderer, in renderer order, with one color per
    /// shared material. RestoreOriginalMaterialColors walks the renderers in the same order and
    /// relies on these counts still matching.
    /// </summary>
    public void SaveMaterialColors()
    {
        _originalColors.Clear();
        for (int i = 0; i < entityRenderers.Length; i++)
        {
            if (entityRenderers[i] is MeshRenderer || entityRenderers[i] is SkinnedMeshRenderer)
            {
                List<Color> materialColors = new List<Color>();
                for (int k = 0; k < entityRenderers[i].sharedMaterials.Length; k++)
                {
                    materialColors.Add(entityRenderers[i].sharedMaterials[k].color);
                }
                _originalColors.Add(new ColorList(materialColors.ToArray()));
            }
        }
    }

    protected virtual void SetEntityToLayer(string layerName)
    {
        Initialize();
        gameObject.layer = LayerMask.NameToLayer(layerName);

        for (int i = 0; i < entityColliderArray.Length; i++)
        {
            entityColliderArray[i].gameObject.layer = LayerMask.NameToLayer(layerName);
        }
        for (int i = 0; i < entityRenderers.Length; i++)
        {
            entityRenderers[i].gameObject.layer = LayerMask.NameToLayer(layerName);
        }
    }

    protected virtual void InitializeUnityComponents()
    {
        _entityTransform = transform;
        entityRigidbody = GetComponent<Rigidbody>();
        _buildBoxCollider = GetComponent<BoxCollider>();
        // Includes inactive children and this object's own components, so layer changes reach
        // every part.
        entityColliderArray = GetComponentsInChildren<Collider>(true);
        entityRenderers = GetComponentsInChildren<Renderer>(true);
        entityAnimator = GetComponent<Animator>();
    }

    protected void InitializeEntityPointersScripts()
    {
        // Lets clickable child parts resolve back to this entity.
        EntityPointer[] entityPointers = GetComponentsInChildren<EntityPointer>(true);
        for (int i = 0; i < entityPointers.Length; i++)
        {
            entityPointers[i].SetEntityToInterAct(this);
        }
    }

    public void StoreBuildOffsets()
    {
        // Captures the current local pose so ApplyBuildOffsets can put it back later.
        positionOffset = transform.localPosition;
        RotationOffset = transform.localRotation;
    }
    public void ApplyBuildOffsets()
    {
        transform.localPosition = positionOffset;
        transform.localRotation = RotationOffset;
    }

    public void SetCanPlace(bool canPlace)
    {
        // Picks the settings' can-place or can't-place color.
        SetPlacementColor(!canPlace ? GameManager.ProjectSettings.BuildingSettings.PlacedEntityCantPlaceColor : GameManager.ProjectSettings.BuildingSettings.PlacedEntityCanPlaceColor);
    }

    /// <summary>
    /// Writes to materials, not sharedMaterials, so the tint stays on this entity's own material
    /// instances; only mesh and skinned renderers, whose colors RestoreOriginalMaterialColors restores.
    /// </summary>
    private void SetPlacementColor(Color color)
    {
        for (int i = 0; i < entityRenderers.Length; i++)
        {
            if (!(entityRenderers[i] is MeshRenderer || entityRenderers[i] is SkinnedMeshRenderer))
                continue;
            for (int j = 0; j < entityRenderers[i].materials.Length; j++)
            {
                entityRenderers[i].materials[j].color = color;
            }
        }
    }

    public void StartPlacement()
    {
        Initialize();
        // EntityBuilt is left unchanged, so a built entity being moved remains built.
        EntityPlaced = false;
        SetEntityToLayer("Ignore Raycast");
        ToggleExtraObjects(false);
        SaveMaterialColors();
    }

    public void SetLastRootRotation(Quaternion rootRotation)
    {
        LastRootRotation = rootRotation;
    }

    public void BuildEntity()
    {
        AudioManager.Instance.PlayAudioClip(GameManager.ProjectSettings.BuildingSettings.PlacementAudioClip, transform.position, mixerGroup: AudioManager.Instance.SFX_Group);
        EntityPlaced = true;
        EntityBuilt = true;
        SetEntityToLayer("Default");
        RestoreOriginalMaterialColors();
        ToggleExtraObjects(true);

    }
    protected void ToggleExtraObjects(bool enable)
    {
        for (int i = 0; i < objectsToEnableOnBuild.Length; i++)
        {
            objectsToEnableOnBuild[i].SetActive(enable);
        }
    }

    private void RestoreOriginalMaterialColors()
    {
        // Advances once per mesh or skinned renderer, matching the order in which
        // SaveMaterialColors added entries.
        int colorIndex = 0;
        for (int i = 0; i < entityRenderers.Length; i++)
        {
            if (entityRenderers[i] is MeshRenderer || entityRenderers[i] is SkinnedMeshRenderer)
            {
                for (int k = 0; k < entityRenderers[i].materials.Length; k++)
                {
                    entityRenderers[i].materials[k].color = _originalColors[colorIndex].colors[k];
                }
                colorIndex++;
            }
        }

        // The image frame's color is applied after the restore, so it is the last write.
        EditableImageFrame frame = GetComponent<EditableImageFrame>();
        if (frame != null)
        {
            frame.ApplyFrameColor();
        }
    }
    private class ColorList
    {
        public Color[] colors;
        public ColorList(Color[] colors)
        {
            this.colors = colors;
        }

    }

    public DataModel SaveToDataModel()
    {
        return new PlacedEntityDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        PlacedEntityDataModel placedEntityDataModel = JsonUtility.FromJson<PlacedEntityDataModel>(data);
        placedEntityDataModel.LoadFromDataModel(this);
    }
    /// <summary>
    /// JsonUtility payload holding only the two placement flags and LastRootRotation, not the
    /// transform.
    /// </summary>
    class PlacedEntityDataModel : DataModel
    {
        [SerializeField]
        private bool _entityPlaced;
        [SerializeField]
        private bool _entityBuilt;
        [SerializeField]
        private Quaternion _lastRootRotation;

        public PlacedEntityDataModel(PlacedEntity entity)
        {
            _entityPlaced = entity.EntityPlaced;
            _entityBuilt = entity.EntityBuilt;
            _lastRootRotation = entity.LastRootRotation;
        }

        public void LoadFromDataModel(PlacedEntity entity)
        {
            entity.EntityPlaced = _entityPlaced;
            entity.EntityBuilt = _entityBuilt;
            entity.LastRootRotation = _lastRootRotation;
        }
    }
}
