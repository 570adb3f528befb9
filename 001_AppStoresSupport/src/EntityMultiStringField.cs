using System;
using System.Collections.Generic;

/// <summary>
/// A list of strings (e.g. image URLs) that rows can be added to and removed from.
/// </summary>
public class EntityMultiStringField : EntityField
{
    private List<string> _defaultStrings;
    private List<string> _fieldStrings;

    /// <summary>
    /// The list is copied, so edits do not reach the caller's list before the target update.
    /// </summary>
    public EntityMultiStringField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, List<string> fieldStrings) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldStrings = new List<string>(fieldStrings);
        UpdateDefaultValues();
    }

    public List<string> FieldStrings => _fieldStrings;

    public void SetString(int index, string value)
    {
        _fieldStrings[index] = value;
    }

    public void AddString()
    {
        _fieldStrings.Add(string.Empty);
    }

    public override void UpdateDefaultValues()
    {
        _defaultStrings = new List<string>(_fieldStrings);
    }

    public override void RevertValues()
    {
        _fieldStrings = new List<string>(_defaultStrings);
    }
}
