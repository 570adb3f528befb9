/*
 * Drives build mode each frame. UpdateHelper handles confirm and cancel input, rotates the
 * placement object on the rotate inputs, then raycasts from the player camera to position the
 * entity being placed and tints it by whether placement is allowed. A spot is valid only when
 * three things hold: the ray hit a collider carrying one of the entity's placement tags, the
 * surface angle passes for entities that follow the plane normal, and a box overlap at the
 * placement collider finds nothing. PlaceEntity starts a session, and CommitBuild either ends it
 * for a moved entity or spawns another copy for new builds. Initialize must run before
 * UpdateHelper because it builds the layer mask and the placement object.
 */
using System;
using UnityEngine;

public class EntityPlacementHelper
{
    /// <summary>
    /// Reused instance: GetRaycastPosition mutates and returns this same object every frame.
    /// </summary>
    private PlacementParameters _currentPlacement
        = new PlacementParameters();
    /// <summary>
    /// Normal of the last accepted surface hit. It is kept when a frame finds no surface, so the
    /// fallback rotation uses it.
    /// </summary>
    private Vector3 _placementNormal = Vector3.up;
    /// <summary>
    /// Holds at most three hits per cast; any further hits are dropped.
    /// </summary>
    private RaycastHit[] _raycastHits = new RaycastHit[3];
    private int collisionCheckMask = default(int);
    private RaycastHit _interactionRaycastHit = default(RaycastHit);
    private bool _canPlaceOnSurface = false;
    private PlacementObject _placementObject = default;
    /// <summary>
    /// Overlap result buffer for up to 20 colliders; only the returned count is read.
    /// </summary>
    private Collider[] _overlappingColliders = new Collider[20];
    private OnFootBuildController _input = default;
    private int _overlappingCollidersCount = default(int);
    /// <summary>
    /// Entities that don't follow the plane normal pass the angle check on any surface.
    /// </summary>
    private bool _canPlaceAngle
    {
        get
        {
            return !_placementObject.CurrentPlacedEntity.FollowPlaneNormal
                        ? true
                        : CheckPlacementAngle();
        }
    }
    private bool _isMovementPlacement = false;

    /// <summary>
    /// Each read runs a fresh overlap query.
    /// </summary>
    private bool IsObjectIntersecting
    {
        get
        {
            return CheckIntersectingObjects(_currentPlacement.position);
        }
    }

    public void SetController(OnFootBuildController controller)
    {
        _input = controller;
    }
    public void Initialize()
    {
        // Sets the bits for three layers, then inverts, so the mask covers every layer except
        // Ignore Raycast, UI and TransparentFX. PlacedEntity puts an entity being placed on Ignore
        // Raycast, so the ray and overlap skip its own colliders. The mask is expected to be 0 on
        // entry.
        collisionCheckMask |= (1 << LayerMask.NameToLayer("Ignore Raycast"));
        collisionCheckMask |= (1 << LayerMask.NameToLayer("UI"));
        collisionCheckMask |= (1 << LayerMask.NameToLayer("TransparentFX"));
        collisionCheckMask = ~collisionCheckMask;

        // The prefab is instantiated only once; later calls reuse it and rerun its Initialize.
        if (_placementObject == null)
        {
            _placementObject = GameObject.Instantiate(GameManager.ProjectSettings.BuildingSettings.PlacementObjectPrefab);
        }
        _placementObject.Initialize(this);
    }

    public void UpdateHelper()
    {
        // Input is handled before the placement update; a confirm press recomputes the placement
        // inside ProcessCommitBuild anyway.
        ListenToInputForBuildingActions();
        ListenToInputForRotatingBuiltEntity();
        ProcessEntityPlacement();
    }

    void ListenToInputForBuildingActions()
    {
        if (_placementObject == null || _placementObject.CurrentPlacedEntity == null)
        {
            return;
        }

        // ButtonCooldown, set in PlaceEntity, keeps the press that started placement from
        // committing it at once. The save runs after every confirm press, whether or not the
        // commit succeeded.
        if (_input.ConfirmBuildPressed && !InputManager.Instance.ButtonCooldown)
        {
            CommitBuild();
            SaveManager.UpdateSaveData();
        }

        if (_input.Cancel)
        {
            CancelPlacement();
            SaveManager.UpdateSaveData();
        }
    }

    private void ListenToInputForRotatingBuiltEntity()
    {
        if (_placementObject == null || _placementObject.CurrentPlacedEntity == null)
        {
            return;
        }

        // Rotation is about the root's local z axis by the configured step; both inputs held in
        // one frame cancel out.
        if (_input.PositiveRotate)
        {
            _placementObject.RootTransform.Rotate(new Vector3(0, 0,
                GameManager.ProjectSettings.BuildingSettings.EntityPlacementRotationIncrements),
                Space.Self);
        }

        if (_input.NegativeRotate)
        {
            _placementObject.RootTransform.Rotate(new Vector3(0, 0,
                -GameManager.ProjectSettings.BuildingSettings.EntityPlacementRotationIncrements),
                Space.Self);
        }
    }

    private void ProcessEntityPlacement()
    {
        if (_placementObject == null || _placementObject.CurrentPlacedEntity == null)
        {
            return;
        }

        // Intersection takes priority: an overlapping spot is marked invalid regardless of surface
        // or angle.
        _currentPlacement = GetRaycastPosition();
        if (IsObjectIntersecting)
        {
            ProcessPlacementSnappingWhileIntersecting();
        }
        else
        {
            ProcessPlacementWhileNotIntersecting();
        }
    }

    /// <summary>
    /// isMovement true means an existing entity is being moved, and it decides whether a commit
    /// ends build mode.
    /// </summary>
    public void PlaceEntity(PlacedEntity entity, bool isMovement)
    {
        _isMovementPlacement = isMovement;
        PlayerManager.Instance.SetIsBuilding(true);
        InputManager.Instance.ButtonCooldown = true;
        StartNewPlacementProcess(entity);
    }

    private void StartNewPlacementProcess(PlacedEntity entity)
    {
        _placementObject.DestroyCurrentPlacedObject();
        // An already placed entity is moved as is. Otherwise the argument serves only as a name
        // source, and a fresh copy is instantiated from the building settings.
        if (entity.EntityPlaced)
        {
            _placementObject.StartPlacement(entity);
        }
        else
        {
            entity = GameObject.Instantiate(GameManager.BuildingSettings.GetEntity(entity.EntityName));
            _placementObject.StartPlacement(entity);
        }
        // StartPlacement is called on whichever instance is now being placed, after the placement
        // object has taken it.
        entity.StartPlacement();
    }

    public void CancelPlacement()
    {
        if (!PlayerManager.Instance.IsBuilding)
            return;

        // EntityBuilt stays true while a built entity is being moved, so cancelling restores it
        // rather than discarding it.
        if (_placementObject.CurrentPlacedEntity.EntityBuilt)
        {
            _placementObject.RevertPlacement();
        }
        else
        {
            _placementObject.CancelBuild();
        }
        PlayerManager.Instance.SetIsBuilding(false);
    }

    void CommitBuild()
    {

        // Outside build mode a confirm just discards whatever the placement object holds.
        if (!PlayerManager.Instance.IsBuilding)
        {
            _placementObject.CancelBuild();
            return;
        }

        if (!ProcessCommitBuild())
        {
            return;
        }
        _placementObject.UpdateSavedEditable();
        // Moving ends after one commit; building new entities continues with a fresh copy of the
        // same entity.
        if (_isMovementPlacement)
        {
            _placementObject.ResetCurrentPlacement();
            PlayerManager.Instance.SetIsBuilding(false);
        }
        else
        {
            _placementObject.StartPlacement(GameObject.Instantiate(GameManager.BuildingSettings.GetEntity(_placementObject.CurrentPlacedEntity.EntityName)));
        }
    }
    private bool ProcessCommitBuild(Transform parent = null)
    {
        // Recomputed here so the checks use this frame's ray and overlap rather than the previous
        // update's.
        ProcessEntityPlacement();
        // A failed surface or angle check calls the warning, while an overlap returns false
        // without it.
        if (_canPlaceAngle && _canPlaceOnSurface)
        {
            if (!IsObjectIntersecting)
            {
                _placementObject.PlaceNonIntersectingEntity(parent);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            ShowFailedBuildingWarningMessage();
            return false;
        }

    }

    private void ProcessPlacementSnappingWhileIntersecting()
    {
        // The entity still follows the ray while blocked, so the player sees where it would go.
        _placementObject.SetPlacement(_currentPlacement);
        _placementObject.CurrentPlacedEntity.SetCanPlace(false);
    }

    private void ProcessPlacementWhileNotIntersecting()
    {
        _placementObject.SetPlacement(_currentPlacement);
        if (_canPlaceOnSurface &&
            _canPlaceAngle)
        {
            _placementObject.CurrentPlacedEntity.SetCanPlace(true);
        }
        else
        {
            _placementObject.CurrentPlacedEntity.SetCanPlace(false);
        }
    }

    private bool CheckIntersectingObjects(Vector3 checkPosition)
    {
        PerformIntersectionBoxRaycast(checkPosition);
        if (_overlappingCollidersCount == 0)
        {
            return false;
        }
        return true;

    }

    private void PerformIntersectionBoxRaycast(Vector3 checkPosition)
    {
        // The box centre is the collider centre in world space. Half extents are size times the
        // collider transform's localScale, halved: size (2, 1, 2) at scale (1.5, 1, 1.5) gives
        // (1.5, 0.5, 1.5). Trigger colliders are ignored.
        _overlappingCollidersCount = Physics.OverlapBoxNonAlloc(
                _placementObject.PlacementCollider.transform.TransformPoint( _placementObject.PlacementCollider.center),
                new Vector3(_placementObject.PlacementCollider.size.x * _placementObject.PlacementCollider.transform.localScale.x
                            , _placementObject.PlacementCollider.size.y * _placementObject.PlacementCollider.transform.localScale.y
                            , _placementObject.PlacementCollider.size.z * _placementObject.PlacementCollider.transform.localScale.z) / 2,
                _overlappingColliders,
                _placementObject.PlacementCollider.transform.rotation,
                collisionCheckMask,
                QueryTriggerInteraction.Ignore);

    }

    private bool CheckPlacementAngle()
    {
        // Passes when the surface normal and the placement object's forward are close. With the
        // default MaxSlopeValue of 0.9, that means an angle under about 25.8 degrees.
        if (Vector3.Dot(_placementNormal, _placementObject.transform.forward) > _placementObject.CurrentPlacedEntity.MaxSlopeValue)
            return true;
        return false;
    }

    /// <summary>
    /// On success returns the nearest tagged hit as a grid-snapped position plus a rotation. When
    /// nothing tagged is hit within MaxPlacementDistance, it returns a point at that distance along
    /// the camera's forward and sets _canPlaceOnSurface to false.
    /// </summary>
    public PlacementParameters GetRaycastPosition()
    {
        // The raycast fills only the slots it hits; the others would keep earlier frames' hits.
        Array.Clear(_raycastHits, 0, _raycastHits.Length);
        if (Physics.RaycastNonAlloc(PlayerManager.Instance.PlayerCameraTransform.position,
                                      PlayerManager.Instance.PlayerCameraTransform.forward,
                                      _raycastHits,
                                      GameManager.ProjectSettings.BuildingSettings.MaxPlacementDistance,
                                      collisionCheckMask,
                                      QueryTriggerInteraction.Ignore) > 0)
        {
            bool foundTags = false;
            // Cleared slots have distance 0 and sort to the front, which is why null colliders are
            // skipped below; real hits then follow nearest first.
            SortRaycastHitsByDistance();

            for (int i = 0; i < _raycastHits.Length; i++)
            {
                if (_raycastHits[i].collider == null)
                    continue;
                for (int k = 0; k < _placementObject.CurrentPlacedEntity.PlacementTags.Length; k++)
                {
                    // The first hit in distance order whose collider carries any of the entity's
                    // tags is used. The inner break ends the tag checks and the outer one ends the
                    // hit scan.
                    if (_raycastHits[i].collider.CompareTag(_placementObject.CurrentPlacedEntity.PlacementTags[k]))
                    {
                        _interactionRaycastHit = _raycastHits[i];
                        foundTags = true;
                        break;
                    }
                }
                if (foundTags)
                {
                    break;
                }
            }

            if (foundTags)
            {
                _canPlaceOnSurface = true;
                _placementNormal = _interactionRaycastHit.normal;
                _currentPlacement.position = GetGridSnappedPosition(
                    new Vector3(_interactionRaycastHit.point.x,
                                 _interactionRaycastHit.point.y,
                                 _interactionRaycastHit.point.z));

                // Without normal following, forward points to world up. With it, forward is the
                // surface normal and up is the cross of the normal and world up.
                _currentPlacement.rotation = !_placementObject.CurrentPlacedEntity.FollowPlaneNormal ? Quaternion.LookRotation(Vector3.up) : Quaternion.LookRotation(_placementNormal, Vector3.Cross(_placementNormal, Vector3.up));

                return _currentPlacement;
            }
        }

        _canPlaceOnSurface = false;
        // The fallback keeps the entity visible in front of the camera but marked as not
        // placeable.
        _currentPlacement.position = PlayerManager.Instance.PlayerCameraTransform.position + (PlayerManager.Instance.PlayerCameraTransform.forward * GameManager.ProjectSettings.BuildingSettings.MaxPlacementDistance);
        _currentPlacement.rotation = Quaternion.LookRotation(_placementNormal, Vector3.right);
        return _currentPlacement;
    }

    void SortRaycastHitsByDistance()
    {
        for (int i = 0; i < _raycastHits.Length; i++)
        {
            Array.Sort<RaycastHit>(_raycastHits, (RaycastHit hit1, RaycastHit hit2) =>
            {
                return hit1.distance.CompareTo(hit2.distance);
            });
        }
    }

    /// <summary>
    /// Snaps only the axes that lie along the surface. An axis whose dot with the normal is within
    /// (-0.3, 0.3) is rounded to the grid, and the others keep the hit value so the entity stays on
    /// the surface. For a floor normal (0, 1, 0) and grid 0.5, x = 1.3 becomes round(2.6) * 0.5 =
    /// 1.5, y is kept and z is snapped.
    /// </summary>
    private Vector3 GetGridSnappedPosition(Vector3 position)
    {
        float dotRight = Vector3.Dot(_placementNormal, Vector3.right);
        float dotUp = Vector3.Dot(_placementNormal, Vector3.up);
        float dotForward = Vector3.Dot(_placementNormal, Vector3.forward);

        bool rightCloseToNormal = dotRight > -0.3f && dotRight < 0.3f;
        bool upCloseToNormal = dotUp > -0.3f && dotUp < 0.3f;
        bool forwardCloseToNormal = dotForward > -0.3f && dotForward < 0.3f;

        float placementGridSize = GameManager.ProjectSettings.BuildingSettings.PlacementGridSize;

        return new Vector3(!rightCloseToNormal ? position.x : Mathf.Round(position.x / placementGridSize) * placementGridSize,
            !upCloseToNormal ? position.y : Mathf.Round(position.y / placementGridSize) * placementGridSize,
            !forwardCloseToNormal ? position.z : Mathf.Round(position.z / placementGridSize) * placementGridSize);
    }

    private void ShowFailedBuildingWarningMessage()
    {
    }
}
