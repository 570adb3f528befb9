/*
 * Carries an entity while it is being moved or built. StartPlacement does three things: it
 * reparents the entity under a rotating root, sizes a box collider to match the entity's build
 * collider, and moves the carrier to the helper's raycast placement. SetPlacement then follows
 * later positions. A session ends in one of three ways. PlaceNonIntersectingEntity builds the
 * entity under a given parent and records the root rotation. RevertPlacement returns it to its
 * starting pose. CancelBuild destroys it. Initialize must supply the EntityPlacementHelper before
 * StartPlacement, which asks it for the first position.
 */
using UnityEngine;
using System;

public class PlacementObject : MonoBehaviour
{
    [SerializeField] private Transform _rootTrasform;
    [SerializeField] private BoxCollider _placementCollider;
    private PlacedEntity _currentPlacedEntity;
    private EntityPlacementHelper _entityPlacementHelper;
    /// <summary>
    /// World pose of the entity when StartPlacement ran; RevertPlacement restores it.
    /// </summary>
    PlacementParameters initialPlacement = new PlacementParameters();

    private Transform _placedObjectsParent;

    #region Properties
    public Transform RootTransform { get => _rootTrasform; }
    public BoxCollider PlacementCollider { get => _placementCollider; }
    public PlacedEntity CurrentPlacedEntity { get => _currentPlacedEntity; }
    #endregion
    #region Public Methods


    public void Initialize(EntityPlacementHelper entityPlacementHelper)
    {
        this._entityPlacementHelper = entityPlacementHelper;
    }

    /// <summary>
    /// A null entity is ignored. Otherwise the starting world pose is saved before reparenting, so
    /// RevertPlacement can undo the move.
    /// </summary>
    public void StartPlacement(PlacedEntity placedEntity)
    {
        if (placedEntity == null)
        {
            return;
        }
        placedEntity.Initialize();
        initialPlacement.position = placedEntity.EntityTransform.position;
        initialPlacement.rotation = placedEntity.EntityTransform.rotation;

        _currentPlacedEntity = placedEntity;
        _currentPlacedEntity.transform.SetParent(RootTransform);
        // An entity that was placed before gets back the root rotation of its last placement. For
        // example, a 45 degree turn is kept when the entity is picked up again.
        if (placedEntity.EntityPlaced)
        {
            _rootTrasform.localRotation = placedEntity.LastRootRotation;
        }

        
        _currentPlacedEntity.ApplyBuildOffsets();

        // Position the Placement Object on the Current Object
        PlacementCollider.transform.localPosition = _currentPlacedEntity.EntityTransform.localPosition;
        // Copying the entity's local transform and its build collider's centre and size makes the
        // carrier's collider occupy the same box as the entity.
        PlacementCollider.transform.localRotation = _currentPlacedEntity.EntityTransform.localRotation;
        PlacementCollider.transform.localScale = _currentPlacedEntity.EntityTransform.localScale;
        PlacementCollider.center = _currentPlacedEntity.BuildBoxCollider.center;
        PlacementCollider.size = _currentPlacedEntity.BuildBoxCollider.size;

        var placement = _entityPlacementHelper.GetRaycastPosition();
        PlacementCollider.enabled = true;

        SetPlacement(placement);
    }

    /// <summary>
    /// Ignored when nothing is being carried. The whole carrier moves, and the entity moves with it
    /// as a child of the root.
    /// </summary>
    public void SetPlacement(PlacementParameters placement)
    {
        if (_currentPlacedEntity == null)
            return;

        this.transform.position = placement.position;
        this.transform.rotation = placement.rotation;
    }
    /// <summary>
    /// The root rotation is reset to identity, so the next placement starts unrotated.
    /// </summary>
    public void CancelBuild()
    {
        DestroyCurrentPlacedObject();
        PlacementCollider.enabled = false;
        RootTransform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    /// <summary>
    /// The entity is put back at its saved pose, detached to the scene root and built there. The
    /// carried reference is then cleared without destroying the entity.
    /// </summary>
    public void RevertPlacement()
    {
        if (_currentPlacedEntity == null)
            return;

        _currentPlacedEntity.EntityTransform.position = initialPlacement.position;
        _currentPlacedEntity.EntityTransform.rotation = initialPlacement.rotation;
        CurrentPlacedEntity.EntityTransform.SetParent(null);
        CurrentPlacedEntity.BuildEntity();
        ResetCurrentPlacement();
        RootTransform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    /// <summary>
    /// Clears the reference only; the entity itself stays where it is.
    /// </summary>
    public void ResetCurrentPlacement()
    {
        _currentPlacedEntity = null;
        PlacementCollider.enabled = false;
    }

    /// <summary>
    /// Registers the carried entity's editables under its name. Frames that start later under the
    /// same name, as in EditableImageFrame.LookForSavedEditable, copy their settings from this
    /// list.
    /// </summary>
    public void UpdateSavedEditable()
    {
        if (_currentPlacedEntity == null)
            return;
        RoomManager.RegisterFieldList(_currentPlacedEntity.EntityName, new EditablesList(_currentPlacedEntity.GetComponents<IEditable>()));
    }

    public void DestroyCurrentPlacedObject()
    {
        if (_currentPlacedEntity != null)
        {
            Destroy(_currentPlacedEntity.gameObject);
        }
        _currentPlacedEntity = null;
    }

    /// <summary>
    /// The root rotation is stored on the entity for its next pickup. Unlike RevertPlacement, this
    /// leaves the carried reference and the collider as they are; ResetCurrentPlacement clears
    /// them.
    /// </summary>
    public void PlaceNonIntersectingEntity(Transform parent)
    {
        CurrentPlacedEntity.EntityTransform.SetParent(parent);
        CurrentPlacedEntity.BuildEntity();
        CurrentPlacedEntity.SetLastRootRotation(RootTransform.localRotation);
    }

    #endregion
}
/// <summary>
/// The category index is serialized and set through SetIndex, separately from the category's
/// position in BuildingSettings.
/// </summary>
[Serializable]
public class BuildableCategory
{
    public string name;

    [SerializeField] private int index;
    public int Index { get => index; }
    public Sprite icon;
    public EntityResource[] PlacableEntities;

    public void SetIndex(int index)
    {
        this.index = index;
    }
}
