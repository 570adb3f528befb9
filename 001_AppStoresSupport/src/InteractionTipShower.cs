/*
 * Fills three tip widgets with the tips and icons of InteractablesSystem's current target and
 * hides them on look-away. Listeners are added in OnEnable and removed in OnDisable in matching
 * pairs, so a disabled shower gets no events.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractionTipShower : MonoBehaviour
{
    [SerializeField]
    private InteractionTipUi FirstTipField;
    [SerializeField]
    private InteractionTipUi SecondTipField;
    [SerializeField]
    private InteractionTipUi ThirdTipField;

    private void OnEnable()
    {
        EventManager.StartListening(Events.RefreshInteractableTips, RefreshTips);
        EventManager.StartListening(Events.LookedAtInteractable, ShowTip);
        EventManager.StartListening(Events.LookedAwayFromInteractables, HideTip);
    }

    private void OnDisable()
    {
        EventManager.StopListening(Events.RefreshInteractableTips, RefreshTips);
        EventManager.StopListening(Events.LookedAtInteractable, ShowTip);
        EventManager.StopListening(Events.LookedAwayFromInteractables, HideTip);
    }

    private void Update()
    {
        // Tips are rewritten every frame while a target exists, so tip and icon getters are
        // re-read each frame; this path has no viewing-angle check, unlike the
        // LookedAtInteractable event.
        if (InteractablesSystem.CurrentlyLookedAtInteractable == null)
        {
            return;
        }

        ShowTip();
    }

    private void RefreshTips()
    {
        // Hiding first resets all three fields before the current values are shown.
        HideTip();
        ShowTip();
    }

    private void ShowTip()
    {
        if(InteractablesSystem.CurrentlyLookedAtInteractable == null)
        {
            return;
        }

        // Every field gets its slot's text even when that text is empty, leaving
        // InteractionTipUi.Show to handle the empty case.
        FirstTipField.Show(InteractablesSystem.CurrentlyLookedAtInteractable.FirstInteractTip, InteractablesSystem.CurrentlyLookedAtInteractable.FirstInteractIcon);

        SecondTipField.Show(InteractablesSystem.CurrentlyLookedAtInteractable.SecondInteractTip, InteractablesSystem.CurrentlyLookedAtInteractable.SecondInteractIcon);

        ThirdTipField.Show(InteractablesSystem.CurrentlyLookedAtInteractable.ThirdInteractTip, InteractablesSystem.CurrentlyLookedAtInteractable.ThirdInteractIcon);
    }

    private void HideTip()
    {
        FirstTipField.Hide();
        SecondTipField.Hide();
        ThirdTipField.Hide();
    }
}
