using UnityEngine;
using UnityEngine.UI;

public class EntityBoolFieldGroup : EntityFieldGroup
{
    [SerializeField] private Toggle _toggle;

    /// <summary>
    /// The toggle is set before subscribing, so showing the value is not taken as an edit.
    /// </summary>
    public void Initialize(EntityBoolField field)
    {
        base.Initialize(field);
        _toggle.isOn = field.FieldValue;
        _toggle.onValueChanged.AddListener(UpdateValue);
    }

    public void UpdateValue(bool value)
    {
        (_field as EntityBoolField).SetValue(value);
        ValueChanged();
    }
}
