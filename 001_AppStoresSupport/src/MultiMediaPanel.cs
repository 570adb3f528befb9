/*
 * Coordinates the PanelContent components on one GameObject. Each content registers itself through
 * AddContent and is filed into lists by its control options, and the panel then turns events into
 * Play and Pause calls on the matching list. Start plays the auto-play contents and sets up the
 * interactions of every IInteractable component. Looking at or away, entering or leaving the
 * trigger, and the player's interactions each walk their own list. Every frame the panel updates
 * every content and passes the camera distance to those with an away distance. Its interaction
 * properties come from the first interacting content, otherwise from the first content.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MultiMediaPanel : Interactable
{
#pragma warning disable 0649
    [SerializeField]
    private string UrlToOpenOnInteraction;

    /// <summary>
    /// Optional; when present it is handed this panel in Initialize and reports trigger entry and
    /// exit through RegisterTriggerEnter and RegisterTriggerExit.
    /// </summary>
    [SerializeField] private MultiMediaTrigger multiMediaTrigger;
    #pragma warning restore 0649

    /// <summary>
    /// Every registered content, in registration order; the lists below are subsets chosen by
    /// flags, and one content may sit in several of them.
    /// </summary>
    private List<PanelContent> contents = new List<PanelContent>();

    private List<PanelContent> autoPlayed = new List<PanelContent>();
    private List<PanelContent> PlayedByEnteringCollider = new List<PanelContent>();
    private List<PanelContent> StoppedByExitingCollider = new List<PanelContent>();
    private List<PanelContent> playedByLooking = new List<PanelContent>();
    private List<PanelContent> StoppedByLookingAway = new List<PanelContent>();
    private List<PanelContent> PlayedByInteracting = new List<PanelContent>();
    private List<PanelContent> closedByDistance = new List<PanelContent>();

    private void Start() {
        Initialize();
    }

    void Update() {
        UpdateContent();
        CheckDistance();
    }

    public void CheckDistance() {
        // Skips the camera lookup when no content closes by distance.
        if (closedByDistance.Count == 0) { return; }

        // Distance from the panel to the main camera; a content with StopByAwayDistance 10 is
        // stopped once this exceeds 10 while it plays.
        float distance = Vector3.Distance(transform.position, Camera.main.transform.position);

        foreach (PanelContent content in closedByDistance) {
            content.PassDistance(distance);
        }
    }

    public override Interaction Interaction1 {
        get {
            // The content played by interacting takes priority; with none, the first registered
            // content supplies the interaction. Either one must implement IInteractable, or the
            // cast throws.
            if (PlayedByInteracting.Count > 0) {
                IInteractable interactable = (IInteractable)PlayedByInteracting[0];
                return interactable.GetInteraction1;
            }


            if (contents.Count > 0) {
                IInteractable interactable = (IInteractable)contents[0];
                return interactable.GetInteraction1;
            }

            throw new Exception("Multimedia panel should have at least 1 content");
        }
        set { base.Interaction1 = value; }
    }

    public override Interaction Interaction2 {
        get {
            if (PlayedByInteracting.Count > 0) {
                IInteractable interactable = (IInteractable)PlayedByInteracting[0];
                return interactable.GetInteraction2;
            }

            if (contents.Count > 0) {
                IInteractable interactable = (IInteractable)contents[0];
                return interactable.GetInteraction2;
            }

            throw new Exception("Multimedia panel should have at least 1 content");
        }
        set { base.Interaction2 = value; }
    }

    public override Interaction Interaction3 {
        get {
            // An explicitly assigned third interaction overrides both content sources.
            if (interaction3 != null) { return interaction3; }

            if (PlayedByInteracting.Count > 0) {
                IInteractable interactable = (IInteractable)PlayedByInteracting[0];
                return interactable.GetInteraction3;
            }

            if (contents.Count > 0) {
                IInteractable interactable = (IInteractable)contents[0];
                return interactable.GetInteraction3;
            }

            throw new Exception("Multimedia panel should have at least 1 content");
        }
        set { interaction3 = value; }
    }

    public void AddContent(PanelContent panelContent)
    {
        contents.Add(panelContent);
        RegisterTriggers(panelContent);
    }

    public override void InitializeInteractions() {}

    public override void FirstInteraction()
    {
        base.FirstInteraction();

        if (!StringUtilities.IsNullOrEmpty(UrlToOpenOnInteraction))
        {
            Application.OpenURL(UrlToOpenOnInteraction);
        }
        
        // Toggles each content on its own, so a playing and a paused content flip in opposite
        // directions.
        foreach (PanelContent content in PlayedByInteracting) {
            if (content.IsPlaying) {
                Pause(content);
            } else{
                Play(content);
            }
        }
    }

    public override void SecondInteraction() {
        if (PlayedByInteracting.Count == 0) { base.SecondInteraction(); } // else the loop runs the same interaction
        foreach (PanelContent content in PlayedByInteracting) {
            if (content is IInteractable && ((IInteractable)content).GetInteraction2 != null) {
                ((IInteractable)content).GetInteraction2.interactionFunction();
            }
        }
    }

    public override void ThirdInteraction() {
        base.ThirdInteraction();
        foreach (PanelContent content in PlayedByInteracting) {
            if (content is IInteractable && ((IInteractable)content).GetInteraction3 != null) {
                ((IInteractable)content).GetInteraction3.interactionFunction();
            }
        }
    }

    public override void OnLookEnter() {
        base.OnLookEnter();
        foreach (PanelContent content in playedByLooking) {
            Play(content);
        }
    }

    public override void OnLookExit() {
        base.OnLookExit();
        foreach (PanelContent content in StoppedByLookingAway) {
            Pause(content);
        }
    }

    private void RegisterTriggers(PanelContent panelContent)
    {
        // Flags are read once, when the content is added; changing controlOptions later does not
        // move it between lists.
        if (panelContent.controlOptions.AutoPlay)
        {
            autoPlayed.Add(panelContent);
        }
        if (panelContent.controlOptions.PlayByEnteringCollider)
        {
            PlayedByEnteringCollider.Add(panelContent);
        }
        if (panelContent.controlOptions.StopByExitingCollider)
        {
            StoppedByExitingCollider.Add(panelContent);
        }
        if (panelContent.controlOptions.PlayByLooking)
        {
            playedByLooking.Add(panelContent);
        }
        if (panelContent.controlOptions.StopByLookingAway)
        {
            StoppedByLookingAway.Add(panelContent);
        }
        if (panelContent.controlOptions.PlayByInteracting)
        {
            PlayedByInteracting.Add(panelContent);
        }
        // Only a positive away distance enables the per-frame distance check.
        if (panelContent.autoCloseOptions.StopByAwayDistance > 0f)
        {
            closedByDistance.Add(panelContent);
        }
    }

    private void UpdateContent()
    {
        foreach (PanelContent content in contents)
        {
            content.UpdateContent();
        }
    }

    private void Initialize()
    {
        // Runs from Start, after the contents' Awake calls have registered them, so the auto-play
        // list is already filled here.
        if (multiMediaTrigger != null)
        {
            multiMediaTrigger.SetMultiMediaPanel(this);
        }

        foreach (PanelContent content in autoPlayed)
        {
            Play(content);
        }

        // We have to make sure we call subcontents interactions
        foreach (IInteractable subContent in GetComponents<IInteractable>()) {
            // Covers the components on this GameObject only, including this panel, whose override
            // is empty; VideoContent builds here the Interaction objects that the properties above
            // return.
            subContent.InitializeInteractions();
        }
    }

    private void Play(PanelContent content)
    {
        content.Play();
    }

    private void Pause(PanelContent content)
    {
        content.Pause();
    }

    //Called from MultiMediaTrigger
    public void RegisterTriggerEnter()
    {
        foreach (PanelContent content in PlayedByEnteringCollider)
        {
            Play(content);
        }
    }

    public void RegisterTriggerExit()
    {
        foreach (PanelContent content in StoppedByExitingCollider)
        {
            Pause(content);
        }
    }
}
