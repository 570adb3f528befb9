/*
 * Finds the interactable the player is looking at and routes interaction input to it. FixedUpdate
 * casts a ray from the main camera along its forward axis. When the ray meets a different
 * GameObject, the previous target gets OnLookExit, and the first Interactable on the new object
 * whose Mode matches ActiveMode becomes CurrentlyLookedAtInteractable and gets OnLookEnter. Update
 * reads the added InteractablesController and calls the matching interaction when the viewing
 * angle is accepted. ActiveMode, InteractionMode and the current target are static, so other code
 * reads and changes them directly.
 */
using UnityEngine;

public class InteractablesSystem : MonoBehaviour
{
    public delegate void InteractEvent();
    public static event InteractEvent OnInteractionOccurred;

    public enum InteractableMode
    {
        Default,
        Build,
        Material,
    }

    public static InteractableMode ActiveMode;

    [SerializeField]
    private float minimumRangeToUseInteractables = 1;

    [SerializeField]
    LayerMask normalHitLayers;

    [SerializeField]
    LayerMask materialEditingHitLayers;

    private InteractablesController input;

    private GameObject latestHit = null;

    private Transform camTransform;

    private static Interactable[] lookedAtInteractables;

    public static Interactable CurrentlyLookedAtInteractable { get; set; }

    /// <summary>
    /// In material-edit mode the reach becomes 1000 units instead of the serialized range.
    /// </summary>
    private float MinimumRangeToUseInteractables{
    	get
    	{
    		if (InteractionMode != InteractionMode.MaterialEdit) 
    		{
				return minimumRangeToUseInteractables;
    		}
    		return 1000;
    	}
    }
    
    public static InteractionMode InteractionMode = InteractionMode.Normal;

    [SerializeField]
    LayerMask hittableLayers
    {
        get
        {
            switch (InteractionMode)
            {
                case InteractionMode.Normal:
                    return normalHitLayers;
                case InteractionMode.MaterialEdit:
                    return materialEditingHitLayers;
            }
            return normalHitLayers;
        }
    }

    private void Awake()
    {
        camTransform = Camera.main.transform;
        input = gameObject.AddComponent<InteractablesController>();
    }

    private void Update()
    {
        HandleInput();
    }

    private void FixedUpdate()
    {
        HandleRayCastInteractions();
    }

    private void HandleRayCastInteractions()
    {
        // A destroyed cached transform compares equal to null, so the transform is fetched again
        // from Camera.main.
        if(camTransform == null)
        {
            camTransform = Camera.main.transform;    
        }
        Ray fromCamera = new Ray(camTransform.position, camTransform.forward);

        RaycastHit hit;
        hit = new RaycastHit();

        // While the player is building, the step is handled as a miss, so the current target is
        // cleared.
        if (!PlayerIsBuilding() && Physics.Raycast(fromCamera, out hit, MinimumRangeToUseInteractables, hittableLayers, QueryTriggerInteraction.Ignore))
        {
            HitWithRayCast(hit);
        }
        else
        {
            HitNothing();
        }
    }

    private void HandleInput()
    {
        if(CurrentlyLookedAtInteractable == null)
        {
            return;
        }

        if(!IsInteractionAngleAccepted())
        {
            return;
        }

        // OnInteractionOccurred fires for each pressed button even when the target's interaction
        // is missing or inactive, and several presses in one frame run in first, second, third
        // order.
        if (input.FirstInteractPressed)
        {
            CurrentlyLookedAtInteractable.FirstInteraction();
            InvokeEvent(OnInteractionOccurred);
        }

        if (input.SecondInteractPressed)
        {
            CurrentlyLookedAtInteractable.SecondInteraction();
            InvokeEvent(OnInteractionOccurred);
        }

        if (input.ThirdInteractPressed)
        {
            CurrentlyLookedAtInteractable.ThirdInteraction();
            InvokeEvent(OnInteractionOccurred);
        }
    }

    private void HitWithRayCast(RaycastHit hit)
    {
        GameObject newlyHit = hit.collider.gameObject;

        // Hitting the same object again does nothing, so a change of ActiveMode only takes effect
        // after the ray leaves the object and returns.
        if (RaycastHittedNewGameObject(newlyHit))
        {
            RemoveCurrentInteractable();
            Interactable[] newlyHitInteractables = newlyHit.GetComponents<Interactable>();

            if (newlyHitInteractables.Length > 0)
            {
                SetHitAsCurrentlyLookedAt(newlyHitInteractables);
            }

            // latestHit is recorded even for objects without an Interactable, so they are not
            // searched again on every step.
            latestHit = newlyHit;
        }
    }

    private bool RaycastHittedNewGameObject(GameObject newlyHitten)
    {
        return latestHit != newlyHitten;
    }

    private void RemoveCurrentInteractable()
    {
        if (lookedAtInteractables != null && lookedAtInteractables.Length != 0)
        {
            if (CurrentlyLookedAtInteractable != null)
            {
                CurrentlyLookedAtInteractable.OnLookExit();
            }

            CurrentlyLookedAtInteractable = null;
            lookedAtInteractables = null;
        }
        // This event is raised on every call, including every physics step in which the ray hits
        // nothing.
        EventManager.Trigger(Events.LookedAwayFromInteractables);
    }

    private static Interactable GetCurrentActiveInteractable()
    {
        if (lookedAtInteractables == null)
        {
            return null;
        }
      
        for (int i = 0; i < lookedAtInteractables.Length; i++)
        {
			        if(lookedAtInteractables[i].Mode == ActiveMode)
				        {
				            return lookedAtInteractables[i];
				        }      
        }
        return null;
    }

    private void SetHitAsCurrentlyLookedAt(Interactable[] interactables)
    {
        // The whole array is kept even when no component matches ActiveMode; in that case the
        // target stays null and no look event is raised.
        lookedAtInteractables = interactables;
        CurrentlyLookedAtInteractable = GetCurrentActiveInteractable();
        if (CurrentlyLookedAtInteractable == null)
        {
            return;
        }
        CurrentlyLookedAtInteractable.OnLookEnter();

        if (IsInteractionAngleAccepted())
        {
            EventManager.Trigger(Events.LookedAtInteractable);
        }
    }

    private void HitNothing()
    {
        latestHit = null;
        RemoveCurrentInteractable();
    }

    private bool IsInteractionAngleAccepted()
    {
        Vector3 interactableForwardVector = CurrentlyLookedAtInteractable.transform.forward;
        // Looking straight at the front face gives 0 degrees, since the reversed camera forward
        // then equals the object's forward; looking at its back gives 180.
        float angle = Vector3.Angle(-Camera.main.transform.forward, interactableForwardVector);
        if (angle > CurrentlyLookedAtInteractable.AcceptanceAngle)
        {
            return false;
        }
        return true;
    }

    private bool PlayerIsBuilding()
    {
		return PlayerManager.Instance != null && PlayerManager.Instance.IsBuilding;
    }

    private void InvokeEvent(InteractEvent e)
    {
        if (e != null)
        {
            e();
        }
    }
}
