/*
 * An interactable that offers one INSPECT interaction outside author mode and routes it by what is
 * configured. An inspectable sprite is sent to the InspectionPanel as an image, and an inspectable
 * object is sent to it as a module. Otherwise a paged info panel is created from a prefab, or
 * closed if one already exists. IsPlaying reflects whether that panel still exists. Start
 * registers with UserInfoManager, and InitializeInteractions must run before GetInteraction1
 * returns a value.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiInfoTrigger : PanelContent, IInteractable {

    [Space]
    public string PanelTitleTerm;
    public List<Sentence> sentences;
    
    public bool AlwaysVisible;

    [SerializeField]
    private GameObject multiInfo3DPrefab;

    [SerializeField]
    private InfoPanelOptions infoPanelOptions;


    [SerializeField]
    private Sprite InspectableImage;

    [SerializeField]
    private GameObject inspectableItem;

    private InfoPanel3D infoPanel;
    private Interaction playInteraction;

    public override bool IsPlaying
    {
        // A destroyed Unity object compares equal to null, so IsPlaying turns false once the panel
        // has destroyed itself.
        get { return infoPanel != null; }
    }

    public Interaction GetInteraction1
    {
        get { return playInteraction; }
    }

    public Interaction GetInteraction2
    {
        get { return null; }
    }

    public Interaction GetInteraction3
    {
        get { return null; }
    }

    public bool Interact1Check()
    {
        return !GameManager.IsAuthorMode;
    }

    public bool Interact2Check()
    {
        return false;
    }

    public bool Interact3Check()
    {
        return false;
    }

    void Start()
    {
        UserInfoManager.Instance.RegisterInfoTrigger(this);
    }

    public void InitializeInteractions()
    {
        playInteraction = new Interaction("INSPECT", InteractionIconName.Default,
         OpenClose, InteractCheck);
    }

    private bool InteractCheck()
    {
        return !GameManager.IsAuthorMode;
    }


    public void OpenClose()
    {
        // The order is fixed: an image takes precedence over a 3D item, which takes precedence
        // over the 2D panel.
        if (InspectableImage != null)
        {
            ToggleImageInspecting();
            return;
        }

        if(Needs3DInspection())
        {
            Open3DInspectionPanel();
        }
        else
        {
            Toggle2DPanel();
        }
    }

    private bool Needs3DInspection()
    {
        return inspectableItem != null;
    }

    private void Open3DInspectionPanel()
    {
        // The as-cast yields null if the panel is not an InspectionPanel, and the next line then
        // throws a NullReferenceException.
        var inspectionPanel = UIManager.Instance.GetPanel(UI_Panels.InspectionPanel) as InspectionPanel;
        inspectionPanel.InspectModule(inspectableItem,this);
        
    }

    private void ToggleImageInspecting()
    {
        var imageInspectingPanel = UIManager.Instance.GetPanel(UI_Panels.InspectionPanel) as InspectionPanel;
        imageInspectingPanel.InspectImage(InspectableImage,this);
    }

    private void Toggle2DPanel()
    {
        if (infoPanel == null)
        {
            CreateMultiInfoPanel();
        }
        else
        {
            // With a panel already present, the same interaction closes it instead of opening a
            // second one.
            infoPanel.Close();
        }
    }

    private void CreateMultiInfoPanel()
    {
        var infoPanelGO = Instantiate(multiInfo3DPrefab);
        infoPanel = infoPanelGO.GetComponent<InfoPanel3D>();
        // The panel gets this trigger, the sentence list and the options object; MultiInfoPanel
        // uses the trigger's position to place itself.
        infoPanel.Open(this, sentences,infoPanelOptions);

    }

    public override void UpdateContent()
    {

    }

    public override void Play()
    {
        base.Play();
    }

    public override void Pause()
    {

    }

    public override void Stop()
    {

    }

    public void OnLookEnter()
    {
    }

    public void OnLookExit()
    {
    }
}
