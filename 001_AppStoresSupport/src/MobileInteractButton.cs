/*
 * Shows an on-screen button for one interaction slot (1, 2 or 3) of the interactable currently
 * looked at. Start hides the button and subscribes to the look-at and look-away events and to
 * InteractablesSystem.OnInteractionOccurred; OnDestroy removes each subscription. When looking at
 * something or interacting, it copies that slot's icon and tip term from
 * InteractablesSystem.CurrentlyLookedAtInteractable and shows the button while the tip is
 * non-empty. Looking away hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


public class MobileInteractButton : MonoBehaviour
{

    [SerializeField]
    private int InteractionNumber;

    private Image icon;

    [SerializeField]
    private I2.Loc.Localize term;

    private void Start()
    {

        icon = GetComponent<Image>();
        // Deactivating the object does not stop this method, so the events below are still
        // registered and can show the hidden button again.
        gameObject.SetActive(false);
        RegisterEvents();
    }

    private void RegisterEvents()
    {

        EventManager.StartListening(Events.LookedAtInteractable, OnLookingToInteractable);
        EventManager.StartListening(Events.LookedAwayFromInteractables, OnLookingAwayFromInteractable);
        
        // The same handler runs after an interaction, so the tip and icon update when they change,
        // for example from Play to Pause.
        InteractablesSystem.OnInteractionOccurred += OnLookingToInteractable;

    }

    private void OnDestroy()
    {

        EventManager.StopListening(Events.LookedAtInteractable, OnLookingToInteractable);
        EventManager.StopListening(Events.LookedAwayFromInteractables, OnLookingAwayFromInteractable);

        InteractablesSystem.OnInteractionOccurred -= OnLookingToInteractable;
    }

    /// <summary>
    /// Each button shows only the slot matching InteractionNumber, and only while that slot's tip is
    /// non-empty. A missing Localize throws before the button is activated.
    /// </summary>
    private void OnLookingToInteractable()
    {

        if (InteractionNumber == 1 && !string.IsNullOrEmpty(LookedAt().FirstInteractTip))
        {
            icon.sprite = LookedAt().FirstInteractIcon;
            if (term != null)
            {
                term.SetTerm(LookedAt().FirstInteractTip);
            }
            else
            {
                throw new System.Exception("there is no Localize script on Mobile Interact Button");
            }
            gameObject.SetActive(true);
        }

        if (InteractionNumber == 2 && !string.IsNullOrEmpty(LookedAt().SecondInteractTip))
        {
            icon.sprite = LookedAt().SecondInteractIcon;
            if (term != null)
            {
                term.SetTerm(LookedAt().SecondInteractTip);
            }
            else
            {
                throw new System.Exception("there is no Localize script on Mobile Interact Button");
            }
            gameObject.SetActive(true);
        }

        if (InteractionNumber == 3 && !string.IsNullOrEmpty(LookedAt().ThirdInteractTip))
        {
            icon.sprite = LookedAt().ThirdInteractIcon;
            if (term != null)
            {
                term.SetTerm(LookedAt().ThirdInteractTip);
            }
            else
            {
                throw new System.Exception("there is no Localize script on Mobile Interact Button");
            }

            gameObject.SetActive(true);
        }

        // A slot whose tip is now empty hides the button.
        if (string.IsNullOrEmpty(InteractionNumber == 1 ? LookedAt().FirstInteractTip : InteractionNumber == 2 ? LookedAt().SecondInteractTip : LookedAt().ThirdInteractTip))
            gameObject.SetActive(false);
    }

    private Interactable LookedAt()
    {

        return InteractablesSystem.CurrentlyLookedAtInteractable;
    }

    private void OnLookingAwayFromInteractable()
    {

        // Unity's bool conversion is false once the object is destroyed, so a late event does not
        // touch a destroyed button.
        if (gameObject)
        {
            gameObject.SetActive(false);
        }
    }

}
