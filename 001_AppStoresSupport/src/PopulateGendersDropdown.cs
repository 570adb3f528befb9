/*
 * On Start, fills the attached dropdown with gender names for the current language.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;
using ArabicSupport;

public class PopulateGendersDropdown : MonoBehaviour
{
    void Start()
    {
        TMP_Dropdown dropdown = GetComponent<TMP_Dropdown>();
        dropdown.ClearOptions();

        string[] Genders;
        if (LocalizationManager.CurrentLanguage == "English")
        {
            Genders = GameManager.ProjectSettings.englishGenders;
        }
        else
        {
            // Arabic names are written into the array returned by CloneArray and each is run
            // through ArabicFixer; English names are used as stored.
            Genders = BoltUtils.CloneArray(GameManager.ProjectSettings.arabicGenders);
            for (int i = 0; i < Genders.Length; i++)
            {
                Genders[i] = ArabicFixer.Fix(Genders[i]);
            }
        }

        dropdown.AddOptions(new List<string>(Genders));
    }

}
