/*
 * Stores four free-text values for a placed entity (title, date, description and dimensions) and
 * exposes them as edit fields. It also offers viewers a ShowInfo interaction. Start builds the
 * fields once, then installs the interaction in the third slot of a sibling Interactable. Showing
 * the info sets infoShown and fires panel events. Looking away is wired to HidePanel through an
 * OnLookInteraction whose condition reads infoShown. The strings persist through a nested data
 * model serialized with JsonUtility.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditableInfo : InteractableAgent, ISaveable, IEditable
{
    private class EditableInfoDataModel : DataModel
    {
        [SerializeField] private string _title;
        [SerializeField] private string _date;
        [SerializeField] private string _description;
        [SerializeField] private string _dimensions;

        public EditableInfoDataModel(EditableInfo editable)
        {
            _title = editable._title;
            _date = editable._date;
            _description = editable._description;
            _dimensions = editable._dimensions;
        }

        public void LoadFromDataModel(EditableInfo editable)
        {
            editable._title = _title;
            editable._date = _date;
            editable._description = _description;
            editable._dimensions = _dimensions;
        }
    }


    /// <summary>
    /// Set true by ShowInfoPanelInteraction and false by HidePanel. It keeps ShowInfo from being
    /// offered again while the panel is open, and it feeds the look-away condition.
    /// </summary>
    private bool infoShown = false;

    private bool initialized = false;

    #region Interactions
    private Interaction showInfoInteraction;
    #endregion
    #region IEditable
    private string _title;
    public string Title { get => _title; }
    private string _date;
    public string Date { get => _date; }
    private string _description;
    public string Description { get => _description; }
    private string _dimensions;
    public string Dimensions { get => _dimensions; }
    private List<EntityField> _fields = new List<EntityField>();

    // Where this will be placed in the list  
    private int _editPanelOrder = 10;
    public int GetOrder { get => _editPanelOrder; }
    #endregion
    private void Start()
    {
        Initialize();
        AddInteractionToInteractable();
    }


    public void Initialize()
    {
        if (initialized)
            return;

        // Each Update method reads its field by list position (indices 0 to 3), so this order must
        // match them. The initial values are whatever the strings hold at this point: null, or the
        // loaded values if LoadFromDataModel ran before Start.
        _fields = new List<EntityField>()
        {
            new EntityStringField("Title",UpdateTitle,true,_title,true,StringFieldType.Text),
            new EntityStringField("Date",UpdateDate,true,_date,true,StringFieldType.Text),
            new EntityStringField("Description",UpdateDescription,true,_description,true,StringFieldType.Text),
            new EntityStringField("Dimensions",UpdateDimensions,true,_dimensions,true,StringFieldType.Text),
        };

        initialized = true;
    }

    private void UpdateTitle()
    {
        _title = (_fields[0] as EntityStringField).FieldString;
    }
    private void UpdateDate()
    {
        _date = (_fields[1] as EntityStringField).FieldString;
    }
    private void UpdateDescription()
    {
        _description = (_fields[2] as EntityStringField).FieldString;
    }
    private void UpdateDimensions()
    {
        _dimensions = (_fields[3] as EntityStringField).FieldString;
    }
    public override void InitializeInteractions()
    {
        OnLookAway = new OnLookInteraction(HidePanel, () => infoShown);
    }

    /// <summary>
    /// Requires an Interactable on the same GameObject; without one, GetComponent yields null and
    /// the assignment cannot succeed.
    /// </summary>
    private void AddInteractionToInteractable()
    {
        GetComponent<Interactable>().Interaction3 = new Interaction("ShowInfo", InteractionIconName.Info, ShowInfoPanelInteraction, IsActive);
    }

    /// <summary>
    /// Offered only outside author mode, while the panel is closed, and when at least one string
    /// has content. For example, if all four strings are empty, the option is hidden.
    /// </summary>
    private bool IsActive()
    {
        return !infoShown && !GameManager.IsAuthorMode && (!StringUtilities.IsNullOrEmpty(_title) || !StringUtilities.IsNullOrEmpty(_date) || !StringUtilities.IsNullOrEmpty(_description) || !StringUtilities.IsNullOrEmpty(_dimensions));
    }

    /// <summary>
    /// Tips are refreshed after infoShown becomes true, because IsActive now returns false and the
    /// ShowInfo option no longer applies.
    /// </summary>
    private void ShowInfoPanelInteraction()
    {
        infoShown = true;
        EventManager.Trigger(Events.ShowImageInfoPanel);
        EventManager.Trigger(Events.RefreshInteractableTips);
    }

    public void HidePanel()
    {
        infoShown = false;
        EventManager.Trigger(Events.HideImageInfoPanel);
    }


    #region Editables

    public List<EntityField> GetFields()
    {
        return _fields;
    }
    #endregion

    #region Saving
    public DataModel SaveToDataModel()
    {
        return new EditableInfoDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        JsonUtility.FromJson<EditableInfoDataModel>(data).LoadFromDataModel(this);
    }

    #endregion
}
