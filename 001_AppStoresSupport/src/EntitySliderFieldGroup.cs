/*
 * Binds an EntitySliderField to a slider and a numeric text box. The two are kept in step every
 * frame, and each slider change is written back to the field.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EntitySliderFieldGroup : EntityFieldGroup
{
    [SerializeField] private InputField _valueInputField;

    private string _InputFieldPreviousText = string.Empty;
    private float _SliderPrevValue;

    public void Initialize(EntitySliderField field)
    {
        base.Initialize(field);

        sliderNavigationObject.wholeNumbers = field.IsIntSlider;
        sliderNavigationObject.minValue = field.MinValue;
        sliderNavigationObject.maxValue = field.MaxValue;
        sliderNavigationObject.value = field.FieldValue;
        // Float sliders step by a twentieth of the range, e.g. a 0 to 10 range steps by 0.5;
        // integer sliders step by 1.
        sliderNavigationObject.incrementValue = !field.IsIntSlider ? ((field.MaxValue - field.MinValue) / 20) : 1;
        this.valueChangeType = !field.IsIntSlider ? ValueChangeType.Float : ValueChangeType.Int;
        _valueInputField.text = sliderNavigationObject.value.ToString();
        // The listener is added after the initial value is set, so setup does not write back into
        // the field.
        sliderNavigationObject.onValueChanged.AddListener(UpdateValue);
    }

    private void Update()
    {
        if (!_valueInputField.text.Equals(_InputFieldPreviousText))
        {
            _InputFieldPreviousText = _valueInputField.text;
            float newValue;
            // Unparsable text, such as empty or a lone minus, leaves the slider as it is while the
            // user types.
            if (float.TryParse(_valueInputField.text, out newValue))
                sliderNavigationObject.value = newValue;
        }

        // Any slider change, including one just caused by typed text, rewrites the text in the
        // slider's own format. Typing 50 into a 0 to 10 slider clamps the slider to 10, and the
        // text then shows 10.
        if (sliderNavigationObject.value != _SliderPrevValue)
        {
            _SliderPrevValue = sliderNavigationObject.value;
            _valueInputField.text = sliderNavigationObject.value.ToString();
        }
    }

    public void UpdateValue(float value)
    {
        (_field as EntitySliderField).SetFloatValue(value);
        // When this flag is off, the target only changes at ApplyEdit.
        if (_field.UpdateTargetWithValueChange)
        {
            _field.UpdateFieldTarget();
        }
    }
}
