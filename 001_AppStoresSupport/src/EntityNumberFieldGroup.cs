using TMPro;
using UnityEngine;

public class EntityNumberFieldGroup : EntityFieldGroup
{
    [SerializeField] private TMP_InputField _numberInputField;

    public void Initialize(EntityNumberField field)
    {
        base.Initialize(field);
        _numberInputField.text = field.FieldValue.ToString();
        _numberInputField.onValueChanged.AddListener(UpdateValue);
    }

    /// <summary>
    /// Text that is not a number leaves the value as it was.
    /// </summary>
    public void UpdateValue(string text)
    {
        float value;
        if (float.TryParse(text, out value))
        {
            (_field as EntityNumberField).SetValue(value);
            ValueChanged();
        }
    }
}
