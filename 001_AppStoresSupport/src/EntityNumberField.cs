using System;
using UnityEngine;

/// <summary>
/// A number typed in a text box, with no range; an int field rounds what is typed.
/// </summary>
public class EntityNumberField : EntityField
{
    private float _defaultValue;
    private float _fieldValue;
    private bool _isInt;

    public EntityNumberField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, float fieldValue, bool isInt) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldValue = fieldValue;
        _isInt = isInt;
        UpdateDefaultValues();
    }

    public float FieldValue => _fieldValue;

    public bool IsInt => _isInt;

    public void SetValue(float value)
    {
        _fieldValue = _isInt ? Mathf.Round(value) : value;
    }

    public override void UpdateDefaultValues()
    {
        _defaultValue = _fieldValue;
    }

    public override void RevertValues()
    {
        _fieldValue = _defaultValue;
    }
}
