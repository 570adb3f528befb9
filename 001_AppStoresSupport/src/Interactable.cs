/*
 * Holds up to three Interaction slots and two lists of look callbacks for one object that
 * InteractablesSystem can target. Subclasses fill the slots by overriding InitializeInteractions,
 * which Awake calls, and InteractableAgent components assign them through the Interaction1 to
 * Interaction3 setters. The tip and icon properties supply what the tip display shows. The
 * interaction and look methods run stored actions only when their checks pass. Mode decides
 * whether the system picks this component when several share an object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Interactable : MonoBehaviour
{
    /// <summary>
    /// This is compared with the angle between the reversed camera forward and this object's
    /// forward; that angle never exceeds 180, so the default accepts any viewing direction, while
    /// 90 would accept only views of the front half.
    /// </summary>
    [SerializeField]
    private float acceptanceAngle = 180;

    public InteractablesSystem.InteractableMode Mode;

    public List<OnLookInteraction> OnLookInteractions = new List<OnLookInteraction>();
    public List<OnLookInteraction> OnLookAwayInteractions = new List<OnLookInteraction>();

    protected Interaction interaction1;
    protected Interaction interaction2;
    protected Interaction interaction3;

    /// <summary>
    /// An empty slot gives an empty tip, and so does a filled slot whose IsActive check returns
    /// false.
    /// </summary>
    public virtual string FirstInteractTip { get { return Interaction1 == null ? string.Empty : Interaction1.InteractTip; } }
    public virtual string SecondInteractTip { get { return Interaction2 == null ? string.Empty : Interaction2.InteractTip; } }
    public virtual string ThirdInteractTip { get { return interaction3 == null ? string.Empty : interaction3.InteractTip; } }

    /// <summary>
    /// Empty slots fall back to the project's default interaction icon instead of null.
    /// </summary>
    public Sprite FirstInteractIcon { get { return Interaction1 == null ? GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Default) : Interaction1.InteractSprite; } }
    public Sprite SecondInteractIcon { get { return Interaction2 == null ? GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Default) : Interaction2.InteractSprite; } }
    public Sprite ThirdInteractIcon { get { return interaction3 == null ? GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Default) : interaction3.InteractSprite; } }

    public virtual float AcceptanceAngle
    {
        get
        {
            return acceptanceAngle;
        }
    }

    public virtual Interaction Interaction1
    {
        get
        {
            return interaction1;
        }
        set
        {
            interaction1 = value;
        }
    }

    public virtual Interaction Interaction2
    {
        get
        {
            return interaction2;
        }
        set
        {
            interaction2 = value;
        }
    }

    public virtual Interaction Interaction3
    {
        get
        {
            return interaction3;
        }

        set
        {
            interaction3 = value;
        }
    }

    private void Awake()
    {
        InitializeInteractions();
    }

    public virtual void InitializeInteractions()
    {

    }

    public virtual void FirstInteraction()
    {
        // A missing or inactive slot makes the call do nothing.
        if (Interaction1 != null && Interaction1.IsActive())
        {
            Interaction1.interactionFunction();
        }
    }

    public virtual void SecondInteraction()
    {
        if (Interaction2 != null && Interaction2.IsActive())
        {
            Interaction2.interactionFunction();
        }
    }

    public virtual void ThirdInteraction()
    {
        if (interaction3 != null && Interaction3.IsActive())
        {
            interaction3.interactionFunction();
        }
    }
    public virtual void OnLookEnter()
    {
        foreach (OnLookInteraction ont in OnLookInteractions)
        {
            if (ont.IsActive())
            {
                ont.InteractionMethod();
            }
        }
    }

    public virtual void OnLookExit()
    {
        foreach (var item in OnLookAwayInteractions)
        {
            if (item.IsActive())
            {
                item.InteractionMethod();
            }
        }
    }
}
