/*
 * Describes one interaction: the action to run, an IsActive check, a tip and an icon. Each
 * constructor takes the tip either as a fixed string or as a getter. It takes the icon either as a
 * name looked up once from the project artwork at construction, or as a getter called on every
 * read.
 */
using System;
using UnityEngine;

[Serializable]
public class Interaction {
    //Interaction tip
    private String interactTip;
    public delegate bool CheckMethod();
    public delegate String GetInteractTip();
    public delegate Sprite GetIcon();

    //Interaction Action delegate
    public Action interactionFunction;
    //Look At/Away Events
    public Action OnLookEnter;
    public Action OnLookExit;

    //Interaction Activity check function
    public CheckMethod IsActive;

    //Interaction Icon
    private Sprite interactSprite;

    //Interaction Getters
    private GetInteractTip getInteractTip;
    private GetIcon getInteractionIcon;

    public Interaction (String InteractTip, InteractionIconName InteractIcon, Action interactionFunction, CheckMethod isActive) 
    {
        this.interactTip = InteractTip;
        // The sprite is resolved once here, so this interaction keeps the sprite it received at
        // construction.
        this.interactSprite = GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractIcon);
        this.interactionFunction = interactionFunction;
        this.IsActive = isActive;
    }

    public Interaction(String InteractTip, GetIcon getInteractionIcon, Action interactionFunction, CheckMethod isActive) 
    {
        this.interactTip = InteractTip;
        this.getInteractionIcon = getInteractionIcon;
        this.interactionFunction = interactionFunction;
        this.IsActive = isActive;
    }

    public Interaction (GetInteractTip getInteractTip, InteractionIconName InteractIcon, Action interactionFunction, CheckMethod isActive) 
    {
        this.getInteractTip = getInteractTip;
        this.interactSprite = GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractIcon);
        this.interactionFunction = interactionFunction;
        this.IsActive = isActive;
    }

    public Interaction(GetInteractTip getInteractTip, GetIcon getInteractionIcon, Action interactionFunction, CheckMethod isActive) 
    {
        this.getInteractTip = getInteractTip;
        this.getInteractionIcon = getInteractionIcon;
        this.interactionFunction = interactionFunction;
        this.IsActive = isActive;
    }

    /// <summary>
    /// IsActive is called on every read, so it must be set. An inactive interaction returns an
    /// empty tip, and a tip getter, when present, takes priority over the fixed string.
    /// </summary>
    public string InteractTip { get { if(IsActive()){ if(getInteractTip == null){ return interactTip; } else{ return getInteractTip(); } } return String.Empty; } }

    /// <summary>
    /// When the icon getter is set, it replaces the stored sprite and is used whether or not the
    /// interaction is active.
    /// </summary>
    public Sprite InteractSprite { get{ if(getInteractionIcon == null){ return interactSprite; } else { return getInteractionIcon(); } } }
}
