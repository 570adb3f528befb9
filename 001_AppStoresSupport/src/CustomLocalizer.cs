using System;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a localized term with inputs put into its {0}, {1}... places, e.g. "Version {1}". A Word
/// input is itself a term and is shown translated; Character and Number inputs are shown as given.
/// With no term the inputs are shown one after another. The text follows language changes.
/// </summary>
public class CustomLocalizer : MonoBehaviour
{
    [Serializable]
    public class LocalizedInput
    {
        public LocalizedInputType type;
        public string content;
    }

    public string term;
    public LocalizedInput[] inputs = new LocalizedInput[0];
    [SerializeField] private Text target;

    void OnEnable()
    {
        LocalizationManager.OnLocalizeEvent += UpdateText;
        UpdateText();
    }

    void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= UpdateText;
    }

    /// <summary>
    /// Sets input number index, adding inputs up to it when there are fewer.
    /// </summary>
    public void UpdateLocalizedInput(int index, string value)
    {
        if (index >= inputs.Length)
        {
            Array.Resize(ref inputs, index + 1);
        }
        if (inputs[index] == null)
        {
            inputs[index] = new LocalizedInput();
        }
        inputs[index].content = value;
        UpdateText();
    }

    void UpdateText()
    {
        string[] values = inputs.Select(Value).ToArray();
        target.text = string.IsNullOrEmpty(term) ? string.Join(" ", values)
            : string.Format(LocalizationManager.GetTranslation(term), values);
    }

    static string Value(LocalizedInput input)
    {
        if (input == null || string.IsNullOrEmpty(input.content))
        {
            return string.Empty;
        }
        return input.type == LocalizedInputType.Word ? LocalizationManager.GetTranslation(input.content) : input.content;
    }
}
