/*
 * Shows Arabic-shaped text for a TMP input field. The field's own text is made fully transparent,
 * and every edit is passed through ArabicFixer into a separate display text.
 */
using ArabicSupport;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class TMProRTLInput : MonoBehaviour
{
	[SerializeField]
	[FormerlySerializedAs("displayField")]
	private TextMeshProUGUI _displayField;

	[FormerlySerializedAs("inputField")]
	private TMP_InputField _inputField;

	public void SetInputField(TMP_InputField inputField, TextMeshProUGUI displayField)
	{
		_inputField = inputField;
		_displayField = displayField;
	}

	private void Start()
	{
		// Fields set by SetInputField before Start are kept; otherwise the input field is taken
		// from this object.
		if (_inputField == null)
		{
			_inputField = GetComponent<TMP_InputField>();
		}

		_inputField.textComponent.alpha = 0f;
		_inputField.onValueChanged.AddListener(ApplyArabicFix);
	}

	/// <summary>
	/// Applies fix to arabic text.
	/// </summary>
	/// <param name="value">Value.</param>
	public void ApplyArabicFix(string value)
	{
		_displayField.text = ArabicFixer.Fix(value, true, false);
	}
}
