/*
 * On Start, fills the attached dropdown with country names for the current language, so option
 * index i matches country list index i.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;

public class PopulateCountryDropdown : MonoBehaviour
{
    void Start()
    {
        TMP_Dropdown dropdown = GetComponent<TMP_Dropdown>();
        dropdown.ClearOptions();

        string[] countries;

        if (LocalizationManager.CurrentLanguage == "English")
        {
            countries = GameManager.EnglishCountries;
        }
        else
        {
            countries = GameManager.ArabicCountries;
        }

        dropdown.AddOptions(new List<string>(countries));
    }

}
