using System;
using UnityEngine;
using UnityEngine.UI;


public class EntityStringField : EntityField
{
    private StringFieldType _stringFieldType;
    private string _defaultString;
    private string _fieldString;
    private bool _supportArabic;


    /// <summary>
    /// The default string is captured after all fields are set, so Revert restores the constructor
    /// value until UpdateDefaultValues runs again.
    /// </summary>
    public EntityStringField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, string fieldString, bool supportArabic = false, StringFieldType stringFieldType = StringFieldType.Text) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldString = fieldString;
        _supportArabic = supportArabic;
        _stringFieldType = stringFieldType; 
        UpdateDefaultValues();
    }

    public string FieldString => _fieldString;

    public StringFieldType StringFieldType => _stringFieldType;

    public bool SupportArabic => _supportArabic;

    public override void UpdateDefaultValues()
    {
        _defaultString = _fieldString;
    }

    /// <summary>
    /// Replaces the working string; the saved default is untouched until UpdateDefaultValues.
    /// </summary>
    public void SelectString(string stringValue)
    {
        _fieldString = stringValue;
    }

    public override void RevertValues()
    {
        _fieldString = _defaultString;
    }


}
