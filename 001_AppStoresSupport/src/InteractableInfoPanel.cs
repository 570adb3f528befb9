/*
 * Shows the title, date, description and dimensions from the looked-at object's EditableInfo when
 * ShowImageInfoPanel fires, and hides all four rows on HideImageInfoPanel. The subscriptions exist
 * only while the component is enabled. Each row is turned on only when its text is non-empty. Text
 * containing Arabic characters is reshaped, reversed and shown in the project's Arabic font; other
 * text uses the English font.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;

public class InteractableInfoPanel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _titleText;
    [SerializeField] private TextMeshProUGUI _dateText;
    [SerializeField] private TextMeshProUGUI _descriptionText;
    [SerializeField] private TextMeshProUGUI _dimensionsText;

    [SerializeField] private GameObject _titleGo;
    [SerializeField] private GameObject _dateGo;
    [SerializeField] private GameObject _descriptionGo;
    [SerializeField] private GameObject _dimensionsGo;

    private void OnEnable()
    {
        EventManager.StartListening(Events.ShowImageInfoPanel, ShowPanel);
        EventManager.StartListening(Events.HideImageInfoPanel, HidePanel);
    }

    private void OnDisable()
    {
        EventManager.StopListening(Events.ShowImageInfoPanel, ShowPanel);
        EventManager.StopListening(Events.HideImageInfoPanel, HidePanel);
    }

    private void ShowPanel()
    {
        // With no target, or no EditableInfo on it, the method returns and the rows keep whatever
        // state they had.
        if (InteractablesSystem.CurrentlyLookedAtInteractable == null)
        {
            return;
        }

        EditableInfo editableInfo = InteractablesSystem.CurrentlyLookedAtInteractable.GetComponent<EditableInfo>();
        if(editableInfo == null)
        {
            return;
        }
        bool validTitle = !StringUtilities.IsNullOrEmpty(editableInfo.Title);
        bool validDescription = !StringUtilities.IsNullOrEmpty(editableInfo.Description);
        bool validDimensions = !StringUtilities.IsNullOrEmpty(editableInfo.Dimensions);
        bool validDate = !StringUtilities.IsNullOrEmpty(editableInfo.Date);

        // An empty value hides its row and leaves the row's old text in place.
        _titleGo.SetActive(validTitle);
        if (validTitle)
        {
            SetText(_titleText, editableInfo.Title);
        }

        _dateGo.SetActive(validDate);
        if (validDate)
        {
            SetText(_dateText, editableInfo.Date);
        }

        _descriptionGo.SetActive(validDescription);
        if (validDescription)
        {
            SetText(_descriptionText, editableInfo.Description);
        }

        _dimensionsGo.SetActive(validDimensions);
        if (validDimensions)
        {
            SetText(_dimensionsText, editableInfo.Dimensions);
        }
    }

    /// <summary>
    /// Hides the four rows without clearing their text.
    /// </summary>
    private void HidePanel() {
        _titleGo.SetActive(false);
        _dateGo.SetActive(false);
        _descriptionGo.SetActive(false);
        _dimensionsGo.SetActive(false);   
    }

    private void SetText(TextMeshProUGUI textField, string value)
    {
        // Both branches set direction, text and font, so a field reused for English after Arabic
        // switches back fully.
        if(LanguageUtils.HasArabicCharacter(value))
        {
            string translatedText = ArabicSupport.ArabicFixer.Fix(value, true, false);
            textField.isRightToLeftText = true;
            textField.text = new string(translatedText.ToCharArray().Reverse().ToArray());
            textField.font = GameManager.ProjectSettings.arabicFont;
        } else
        {
            textField.isRightToLeftText = false;
            textField.text = value;
            textField.font = GameManager.ProjectSettings.englishFont;
        }
    }
}
