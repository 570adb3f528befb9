/*
 * Holds one boolean edit value with a saved copy: the constructor saves its starting value,
 * SetValue changes only the live value, RevertValues brings back the saved copy and
 * UpdateDefaultValues saves the live one.
 */
using System;

public class EntityBoolField : EntityField
{
    private bool _defaultValue;
    private bool _fieldValue;

    public EntityBoolField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, bool fieldValue) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldValue = fieldValue;
        UpdateDefaultValues();
    }

    public bool FieldValue => _fieldValue;

    public void SetValue(bool value)
    {
        _fieldValue = value;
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
