using UnityEngine;

/// <summary>
/// Attaches interactions to a sibling Interactable without subclassing it.
/// </summary>
[RequireComponent(typeof(Interactable))]
public abstract class InteractableAgent : MonoBehaviour
{
    protected Interaction interaction1;
    protected Interaction interaction2;
    protected Interaction interaction3;

    protected OnLookInteraction OnLook;
    protected OnLookInteraction OnLookAway;

    private Interactable usedInteractable;

    public abstract void InitializeInteractions();

    /// <summary>
    /// Interactions must exist before registering; null interactions, OnLook or OnLookAway values
    /// are skipped, so the Interactable keeps what it holds in those slots.
    /// </summary>
    private void Awake()
    {
        usedInteractable = GetComponent<Interactable>();
        InitializeInteractions();
        RegisterInteractions();
    }
    protected void RegisterInteractions()
    {
        if (interaction1 != null) usedInteractable.Interaction1 = interaction1;
        if (interaction2 != null) usedInteractable.Interaction2 = interaction2;
        if (interaction3 != null) usedInteractable.Interaction3 = interaction3;

        if(OnLook != null)
        {
            usedInteractable.OnLookInteractions.Add(OnLook);
        }        

        if(OnLookAway != null)
        {
            usedInteractable.OnLookAwayInteractions.Add(OnLookAway);
        }
    }
}
