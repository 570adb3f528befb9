/*
 * Builds the country filter list for the browse panel: an All toggle, then one entry per country
 * in the current language, each given its index. There is no Start here, so the list is built only
 * when Setup is called.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopulateCountriesList : MonoBehaviour
{
    [SerializeField]
    private BrowsePanel browsePanel;
    [SerializeField]
    private GameObject allTemplate;
    [SerializeField]
    private GameObject countryTemplate;

    public void Setup()
    {
        ClearCountries();
        Populate();
    }

    private void Populate()
    {
        string[] cCountriesArr;
        TextAlignmentOptions cAlignment;

        if (LocalizationManager.CurrentLanguage == "English")
        {
            cCountriesArr = GameManager.EnglishCountries;
            cAlignment = TextAlignmentOptions.Left;
        }
        else
        {
            cCountriesArr = GameManager.ArabicCountries;
            cAlignment = TextAlignmentOptions.Right;
        }

        Toggle allCountriesToggle = Instantiate(allTemplate, transform).GetComponent<Toggle>();
        for (int i = 0; i < cCountriesArr.Length; i++)
        {
            Country country = Instantiate(countryTemplate, transform).GetComponent<Country>();
            // i is the same index that gallery data stores as its country value, e.g. i = 0 is the
            // first name in the list.
            country.SetCountryName(browsePanel, i, cCountriesArr[i]);            
        }
        // Only the All toggle's label gets the language alignment.
        allCountriesToggle.GetComponentInChildren<TextMeshProUGUI>().alignment = cAlignment;

        allCountriesToggle.isOn = true;
    }

    private void ClearCountries()
    {
        //We clear all children of this panel (our countries) before populating again
        foreach (Transform child in transform)
        {
            // Destroy takes effect at the end of the frame, so old entries stay next to new ones
            // until then.
            Destroy(child.gameObject);
        }
    }

}
