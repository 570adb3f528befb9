/*
 * Holds a slider value with its range, a whole-number flag and a default copy used for reverting.
 * The constructor snapshots the starting value as that default.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EntitySliderField : EntityField
{
    private float _defaultValue;
    private float _fieldValue;
    private float _minValue;
    private float _maxValue;
    public bool _isIntSlider;
    
    public EntitySliderField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange, bool isIntSlider, float minValue, float maxValue, float fieldValue) : base(_fieldName, updateFunction, updateTargetWithValueChange)
    {
        _fieldValue = fieldValue;
        // Runs right after the value is set, so the default equals the constructor's value.
        UpdateDefaultValues();
        _minValue = minValue;
        _maxValue = maxValue;
        _isIntSlider = isIntSlider;
    }

    public float FieldValue => _fieldValue;

    public float MinValue => _minValue;

    public float MaxValue => _maxValue;

    public bool IsIntSlider => _isIntSlider;

    public override void UpdateDefaultValues()
    {
        _defaultValue = _fieldValue;
    }

    /// <summary>
    /// Stores the value as given; the range is applied by the slider UI, not here.
    /// </summary>
    public void SetFloatValue(float value)
    {
        _fieldValue = value;
    }

    /// <summary>
    /// Restores the value captured by the last UpdateDefaultValues call.
    /// </summary>
    public override void RevertValues()
    {
        _fieldValue = _defaultValue;
    }
}
