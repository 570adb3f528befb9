using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One input row per string of the field, each with the upload button its prefab may carry; the add
/// button appends an empty row.
/// </summary>
public class EntityMultiStringFieldGroup : EntityFieldGroup
{
    [SerializeField] private TMP_InputField _stringRowPrefab;
    [SerializeField] private Transform _rowsRoot;
    [SerializeField] private Button _addButton;

    private EditEntityPanel _panel;

    public void Initialize(EntityMultiStringField field, EditEntityPanel panel)
    {
        base.Initialize(field);
        _panel = panel;
        for (int i = 0; i < field.FieldStrings.Count; i++)
        {
            AddRow(i);
        }
        _addButton.onClick.AddListener(AddString);
    }

    public void AddString()
    {
        EntityMultiStringField field = _field as EntityMultiStringField;
        field.AddString();
        AddRow(field.FieldStrings.Count - 1);
    }

    /// <summary>
    /// The text is set before subscribing, so filling the row is not taken as an edit.
    /// </summary>
    private void AddRow(int index)
    {
        TMP_InputField row = Instantiate(_stringRowPrefab, _rowsRoot);
        UploadButton uploadButton = row.GetComponentInChildren<UploadButton>(true);
        if (uploadButton)
        {
            uploadButton.SetLoadingPanel(_panel.LoadingPanel);
            uploadButton.SetParentPanel(_panel.CanvasGroup);
        }
        row.text = (_field as EntityMultiStringField).FieldStrings[index];
        row.onValueChanged.AddListener(value =>
        {
            (_field as EntityMultiStringField).SetString(index, value);
            ValueChanged();
        });
    }
}
