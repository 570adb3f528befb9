/*
 * Labels one country toggle and forwards its state to a BrowsePanel's country filter, adding the
 * code when switched on and removing it when switched off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Country : MonoBehaviour
{
    private BrowsePanel browsePanel;
    private int country;
    private Toggle toggle;

    public void SetCountryName(BrowsePanel browsePanel,
                               int countryValue, string countryName)
    {
        this.browsePanel = browsePanel;
        country = countryValue;
        TextMeshProUGUI label = GetComponentInChildren<TextMeshProUGUI>();
        // Names that HasArabicCharacter accepts get the Arabic font and right alignment, others
        // the English font and left alignment; the text is shown upper-cased.
        if (LanguageUtils.HasArabicCharacter(countryName))
        {
            label.font = GameManager.ProjectSettings.arabicFont;
            label.alignment = TextAlignmentOptions.Right;
        }
        else
        {
            label.font = GameManager.ProjectSettings.englishFont;
            label.alignment = TextAlignmentOptions.Left;
        }
        label.text = countryName.ToUpper();
    }

    private void Start()
    {
        toggle = GetComponentInChildren<Toggle>();
        toggle.onValueChanged.AddListener(a => {
            if (toggle.isOn)
            {
                browsePanel.AddCountriesFilter(country);
            }
            else
            {
                browsePanel.RemoveCountriesFilter(country);
            }
        });
    }
}
