using System;

/// <summary>
/// One editable value of an IEditable, shown as a row in EditEntityPanel. The update action writes
/// the value to its target; the default is what Revert goes back to.
/// </summary>
public abstract class EntityField
{
    private string _fieldName;
    private Action _updateFunction;
    private bool _updateTargetWithValueChange;

    public EntityField(string _fieldName, Action updateFunction, bool updateTargetWithValueChange)
    {
        this._fieldName = _fieldName;
        _updateFunction = updateFunction;
        _updateTargetWithValueChange = updateTargetWithValueChange;
    }

    /// <summary>
    /// Also the localization term of the row's label.
    /// </summary>
    public string FieldName => _fieldName;

    /// <summary>
    /// When set, every change in the UI is written to the target at once; otherwise only on apply.
    /// </summary>
    public bool UpdateTargetWithValueChange => _updateTargetWithValueChange;

    public void UpdateFieldTarget()
    {
        _updateFunction();
    }

    public abstract void UpdateDefaultValues();

    public abstract void RevertValues();

    /// <summary>
    /// Goes back to the default value and writes it to the target.
    /// </summary>
    public void Revert()
    {
        RevertValues();
        UpdateFieldTarget();
    }
}
