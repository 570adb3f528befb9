/*
 * Builds an edit form for the interactable that is currently looked at. Each time the panel is
 * shown, the previous field groups are destroyed and one UI group is instantiated for each field
 * of the object's IEditable components, taken in ascending GetOrder. The group is chosen by the
 * field's runtime type, and for string fields also by StringFieldType. ApplyEdit and RevertChanges
 * later walk the editables array gathered during construction, so Show must have run before either
 * of them. ApplyEdit commits the values and saves; RevertChanges restores them; both close the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditEntityPanel : UiPanel
{
    private PanelContent currentContent;
    private Buyable currentbuyable;

    [SerializeField] private GameObject _loadingPanel;
    [SerializeField] private CanvasGroup _canvasGroup;

    #region Entities

    [SerializeField] private EntityStringFieldGroup _entityStringFieldGroupPrefab;
    [SerializeField] private EntityStringFieldGroup _entityVideoURLFieldGroupPrefab;
    [SerializeField] private EntitySliderFieldGroup _entitySliderFieldGroupPrefab;
    [SerializeField] private EntityColorFieldGroup _entityColorFieldGroupPrefab;
    [SerializeField] private EntityBoolFieldGroup _entityBoolFieldGroupPrefab;
    [SerializeField] private EntityMultiStringFieldGroup _entityMultiStringFieldGroupPrefab;
    [SerializeField] private EntityNumberFieldGroup _entityNumberFieldGroupPrefab;
    [SerializeField] private SelectionFieldGroup _selectionFieldGroupPrefab;

    #endregion

    [SerializeField] private Transform layoutPanelRoot;
    /// <summary>
    /// Filled by ConstructPanel and reused by ApplyEdit and RevertChanges, so edits go to the same
    /// components the form was built from.
    /// </summary>
    private IEditable[] editables;
    /// <summary>
    /// Every group instantiated for the current form; ClearEntityGroups destroys exactly these on
    /// the next build.
    /// </summary>
    private List<EntityFieldGroup> _fieldGroups = new List<EntityFieldGroup>();
    private List<EntityField> _fields = new List<EntityField>();

    /// <summary>
    /// Exposed so EntityStringFieldGroup can hand the loading overlay and the canvas group to its
    /// upload button.
    /// </summary>
    public GameObject LoadingPanel => _loadingPanel;

    public CanvasGroup CanvasGroup => _canvasGroup;

    internal override void Show()
    {
        // Built before base.Show runs, so the groups for the current target exist by then.
        ConstructPanel();

        base.Show();
    }

    public void ToggleLoadingPanel(bool enable)
    {
        _loadingPanel.SetActive(enable);
    }

    private void ConstructPanel()
    {
        //Clear Entity groups;
        ClearEntityGroups();

        // GetComponents returns every IEditable on the looked-at object. Array.Sort is not stable,
        // so components with equal GetOrder may come out in either order.
        editables = InteractablesSystem.CurrentlyLookedAtInteractable.GetComponents<IEditable>();
        //get components and order that list by OrderNumber
        System.Array.Sort(editables,
            (IEditable editable1, IEditable editable2) =>
            {
                return (editable1.GetOrder.CompareTo(editable2.GetOrder));
            });

        // Starts at 1, so groups take sibling indices 1, 2, 3 and so on, and whatever child holds
        // index 0 under layoutPanelRoot stays in front. The counter runs across all editables, so
        // the second component's fields follow the first's.
        int fieldGroupCounter = 1;

        for (int i = 0; i < editables.Length; i++)
        {
            // Overwritten for each component; it only holds the list currently being walked.
            _fields = editables[i].GetFields();
            for (int j = 0; j < _fields.Count; j++)
            {
                // The type test picks the prefab. Each group is created under layoutPanelRoot and
                // then initialized with its typed field.
                if (_fields[j] is EntitySliderField)
                {
                    _fieldGroups.Add(Instantiate(_entitySliderFieldGroupPrefab, layoutPanelRoot));
                    (_fieldGroups[_fieldGroups.Count - 1] as EntitySliderFieldGroup).Initialize(_fields[j] as EntitySliderField);
                }
                else if (_fields[j] is EntityColorField)
                {
                    _fieldGroups.Add(Instantiate(_entityColorFieldGroupPrefab, layoutPanelRoot));
                    (_fieldGroups[_fieldGroups.Count - 1] as EntityColorFieldGroup).Initialize(_fields[j] as EntityColorField);
                }
                else if (_fields[j] is EntityStringField)
                {
                    // Text and VideoURL use separate prefabs of the same group type. SupportArabic
                    // is set before Initialize because Initialize reads it to decide whether to
                    // add right-to-left input.
                    if ((_fields[j] as EntityStringField).StringFieldType == StringFieldType.Text) {
                        _fieldGroups.Add(Instantiate(_entityStringFieldGroupPrefab, layoutPanelRoot));
                        (_fieldGroups[_fieldGroups.Count - 1] as EntityStringFieldGroup).SupportArabic = (_fields[j] as EntityStringField).SupportArabic;
                        (_fieldGroups[_fieldGroups.Count - 1] as EntityStringFieldGroup).Initialize(_fields[j] as EntityStringField, this);
                    } else if((_fields[j] as EntityStringField).StringFieldType == StringFieldType.VideoURL) {
                        _fieldGroups.Add(Instantiate(_entityVideoURLFieldGroupPrefab, layoutPanelRoot));
                        (_fieldGroups[_fieldGroups.Count - 1] as EntityStringFieldGroup).SupportArabic = (_fields[j] as EntityStringField).SupportArabic;
                        (_fieldGroups[_fieldGroups.Count - 1] as EntityStringFieldGroup).Initialize(_fields[j] as EntityStringField, this);
                    }
                }
                else if (_fields[j] is EntityBoolField)
                {
                    _fieldGroups.Add(Instantiate(_entityBoolFieldGroupPrefab, layoutPanelRoot));
                    (_fieldGroups[_fieldGroups.Count - 1] as EntityBoolFieldGroup).Initialize(_fields[j] as EntityBoolField);
                }
                else if (_fields[j] is EntityMultiStringField)
                {
                    _fieldGroups.Add(Instantiate(_entityMultiStringFieldGroupPrefab, layoutPanelRoot));
                    (_fieldGroups[_fieldGroups.Count - 1] as EntityMultiStringFieldGroup).Initialize(_fields[j] as EntityMultiStringField, this);
                }
                else if (_fields[j] is EntityNumberField)
                {
                    _fieldGroups.Add(Instantiate(_entityNumberFieldGroupPrefab, layoutPanelRoot));
                    (_fieldGroups[_fieldGroups.Count - 1] as EntityNumberFieldGroup).Initialize(_fields[j] as EntityNumberField);
                }
                else if (_fields[j] is SelectionField) 
                {
                    _fieldGroups.Add(Instantiate(_selectionFieldGroupPrefab, layoutPanelRoot));
                    (_fieldGroups[_fieldGroups.Count - 1] as SelectionFieldGroup).Initialize(_fields[j] as SelectionField);
                }

                // Places the newest group by the counter rather than relying on instantiation
                // order.
                _fieldGroups[_fieldGroups.Count - 1].transform.SetSiblingIndex(fieldGroupCounter);
                fieldGroupCounter++;
            }
        }
    }

    /// <summary>
    /// Destroys the groups from the previous build and empties the list. Unity's Destroy takes
    /// effect after the current update, so the old objects briefly coexist with the new ones.
    /// </summary>
    private void ClearEntityGroups()
    {
        for (int i = 0; i < _fieldGroups.Count; i++)
        {
            Destroy(_fieldGroups[i].gameObject);
        }

        _fieldGroups.Clear();
    }

    public void ApplyEdit()
    {

        for (int i = 0; i < editables.Length; i++)
        {
            _fields = editables[i].GetFields();
            for (int j = 0; j < _fields.Count; j++)
            {
                // The target is updated first, then the current value is captured as the new
                // default, so a later Revert returns to the applied value rather than the
                // constructed one.
                _fields[j].UpdateFieldTarget();
                _fields[j].UpdateDefaultValues();
            }
        }

        // The panel closes before the save data is updated.
        Close();
        SaveManager.UpdateSaveData();
    }

    public void RevertChanges()
    {
        for (int i = 0; i < editables.Length; i++)
        {
            _fields = editables[i].GetFields();
            for (int j = 0; j < _fields.Count; j++)
            {
                // Revert runs on every field of every component; the panel then closes without
                // saving.
                _fields[j].Revert();
            }
        }

        Close();
    }
}
