/*
 * Base crosshair that listens for look-at and look-away events only while it is enabled. It routes
 * those events to the subclass's handlers, and subclasses decide how Show and Hide affect the
 * visuals.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class CrosshairUi : MonoBehaviour
{
    private void OnEnable()
    {
        EventManager.StartListening(Events.LookedAtInteractable, OnLookingToInteractable);
        EventManager.StartListening(Events.LookedAwayFromInteractables, OnLookingToNothing);
    }

    private void OnDisable()
    {
        // Unsubscribing mirrors OnEnable, so a disabled crosshair receives no events.
        EventManager.StopListening(Events.LookedAtInteractable, OnLookingToInteractable);
        EventManager.StopListening(Events.LookedAwayFromInteractables, OnLookingToNothing);
    }

    public abstract void Show();

    public abstract void Hide();

    protected abstract void OnLookingToInteractable();

    protected abstract void OnLookingToNothing();

} 
