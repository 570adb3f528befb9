using I2.Loc;
using UnityEngine;

/// <summary>
/// One row of EditEntityPanel showing an EntityField under its localized name. Left and right
/// input step the row's slider.
/// </summary>
public class EntityFieldGroup : ButtonGroup
{
    [SerializeField] protected Localize _fieldNameLocalize;
    [SerializeField] protected SliderNavigationObject sliderNavigationObject;

    protected EntityField _field;

    public void Initialize(EntityField field)
    {
        _field = field;
        _fieldNameLocalize.SetTerm(field.FieldName);
    }

    public override void SelectNextValue()
    {
        sliderNavigationObject.Increase();
    }

    public override void SelectPrevValue()
    {
        sliderNavigationObject.Decrease();
    }

    /// <summary>
    /// Writes the field to its target now when the field was built to follow every change.
    /// </summary>
    protected void ValueChanged()
    {
        if (_field.UpdateTargetWithValueChange)
        {
            _field.UpdateFieldTarget();
        }
    }
}
