/*
 * Holds the designer-set configuration for the building system and answers two lookups against it.
 * The first turns a material ID into its library entry by scanning every library in order. The
 * second turns an entity name into a prefab, loaded through Resources with the path stored in the
 * matching entry. Both searches stop at the first match, so duplicate IDs or names resolve to the
 * earliest library or category in the arrays.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BuildingSettings", menuName = "New Setting File/BuildingSettings", order = 1)]
public class BuildingSettings : ScriptableObject
{
    public bool EnableBuildingSystem = true;
    public AudioClip PlacementAudioClip;
    public float MaxPlacementDistance;
    public float EntityPlacementRotationIncrements = 45;
    public float PlacementGridSize = 0.5f;
    public Color PlacedEntityCanPlaceColor;
    public Color PlacedEntityCantPlaceColor;
    public PlacementObject PlacementObjectPrefab;
    [Header("Material Library")]
    public MaterialLibrary[] MaterialLibraries;
    public int SelectedMaterialID;
    [Header("Entity Prefabs")]
    [SerializeField] private BuildableCategory[] buildableCategories;
    public BuildableCategory[] BuildableCategories { get => buildableCategories;}
    /// <summary>
    /// Libraries and then their elements are scanned in array order, and the first element whose
    /// materialID equals the argument is returned. If no library holds the ID, the result is null,
    /// so callers that read fields from it need an ID that exists.
    /// </summary>
    public MaterialResource GetMaterial(int materialID)
    {
        for (int i = 0; i < MaterialLibraries.Length; i++)
        {
            for (int j = 0; j < MaterialLibraries[i].materialElements.Length; j++)
            {
                if (MaterialLibraries[i].materialElements[j].materialID == materialID)
                {
                    return MaterialLibraries[i].materialElements[j];
                }
            }
        }
        return null;

    }

    /// <summary>
    /// Names are matched with string.Compare, which is case-sensitive. The result is null when no
    /// category has the name; otherwise it is whatever Resources.Load returns for the stored
    /// entityPath.
    /// </summary>
    public PlacedEntity GetEntity(string entityName)
    {
        for (int i = 0; i <buildableCategories.Length; i++)
        {
            _entityToReturn = CheckForItemName(buildableCategories[i].PlacableEntities, entityName);
            if(_entityToReturn!=null)
            {
                return Resources.Load<PlacedEntity>(_entityToReturn.entityPath);
            }
        }
        return null;
    }

    /// <summary>
    /// Shared scratch field that is overwritten on every category checked, so after a failed lookup
    /// it holds null.
    /// </summary>
    private EntityResource _entityToReturn;
    private EntityResource CheckForItemName(EntityResource[] entities, string name)
    {
        for (int i = 0; i < entities.Length; i++)
        {
            if (string.Compare(entities[i].entityName, name) == 0)
            {
                return entities[i];
            }
        }
        return null;
    }
}
