/*
 * Holds the chosen index into a list of icons, with a saved index for reverting: Select sets only
 * the live index, UpdateDefaultValues saves it and RevertValues restores it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The index of one choice among a list of icons.
/// </summary>
public class SelectionField : EntityField
{
    private int _defaultValue;
    private int _fieldValue;
    private List<Sprite> _icons;

    public SelectionField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, int fieldValue, List<Sprite> icons) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldValue = fieldValue;
        _icons = icons;
        UpdateDefaultValues();
    }

    public int FieldValue => _fieldValue;

    public List<Sprite> Icons => _icons;

    /// <summary>
    /// The index is stored as given; SelectionFieldGroup only passes indices of icons it made
    /// buttons for.
    /// </summary>
    public void Select(int index)
    {
        _fieldValue = index;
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
