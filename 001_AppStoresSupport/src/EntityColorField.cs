/*
 * Holds an edited colour with a saved copy for reverting, plus the colour group its choices come
 * from; SetColor changes only the live colour, UpdateDefaultValues saves it and RevertValues
 * restores it.
 */
using System;
using UnityEngine;

/// <summary>
/// A colour picked from one of the project's colour groups (ProjectArtwork.colorGroups).
/// </summary>
public class EntityColorField : EntityField
{
    private Color _defaultColor;
    private Color _fieldColor;
    /// <summary>
    /// Set once by the constructor and never changed, so reverting leaves the group as it was.
    /// </summary>
    private ColorGroupName _colorGroup;

    public EntityColorField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, Color fieldColor, ColorGroupName colorGroup) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldColor = fieldColor;
        _colorGroup = colorGroup;
        UpdateDefaultValues();
    }

    public Color FieldColor => _fieldColor;

    public ColorGroupName ColorGroup => _colorGroup;

    public void SetColor(Color color)
    {
        _fieldColor = color;
    }

    public override void UpdateDefaultValues()
    {
        _defaultColor = _fieldColor;
    }

    public override void RevertValues()
    {
        _fieldColor = _defaultColor;
    }
}
