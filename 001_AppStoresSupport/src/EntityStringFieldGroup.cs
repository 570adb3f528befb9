/*
 * Edits an EntityStringField through a TextMeshPro input. Every change is stored in the field and,
 * optionally, pushed to the target at once; groups with an upload button also receive the panel's
 * loading overlay and canvas group.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EntityStringFieldGroup : EntityFieldGroup
{
    [SerializeField] private TMP_InputField _stringInputField;
    [SerializeField] private TextMeshProUGUI _displayField;
    
    [SerializeField] private UploadButton _uploadButton;

    private EditEntityPanel _panel;
    private bool _supportArabic;

    public EditEntityPanel Panel
    {
        get { return _panel; }
    }

    public bool SupportArabic
    {
        get { return _supportArabic; }
        set { _supportArabic = value; }
    }

    public void Initialize(EntityStringField field, EditEntityPanel panel)
    {
        Initialize(field);
        // The upload button is optional in the prefab; Unity's object bool test skips it when it
        // is unassigned.
        if (_uploadButton)
        {
            _uploadButton.SetLoadingPanel(panel.LoadingPanel);
            _uploadButton.SetParentPanel(panel.CanvasGroup);
        }
        _stringInputField.text = field.FieldString;
        _stringInputField.ActivateInputField();
        // Attached after the text is filled, so the initial value does not call UpdateValue.
        _stringInputField.onValueChanged.AddListener(UpdateValue);
        // SupportArabic has to be set before this call, as EditEntityPanel does.
        if(_supportArabic) 
        {
            TMProRTLInput input = gameObject.AddComponent<TMProRTLInput>();
            input.SetInputField(_stringInputField, _displayField);
            input.ApplyArabicFix(_stringInputField.text);
        }
    }

    public void UpdateValue(string value)
    {
        (_field as EntityStringField).SelectString(value);
        if (_field.UpdateTargetWithValueChange)
        {
            _field.UpdateFieldTarget();
        }
    }
}
