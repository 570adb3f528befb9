/*
 * Builds a list of category toggles under this object: an All toggle, followed by one entry per
 * category name for the current language, each linked to the categorizable component. Setup clears
 * and rebuilds the list, and Start calls it once.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
using I2.Loc;
using TMPro;

public class PopulateCategories : MonoBehaviour
{

    [SerializeField]
    private MonoBehaviour categorizable;
    [SerializeField]
    private GameObject allTemplate;
    [SerializeField]
    private GameObject categoryTemplate;

    private ICategorizable Categorizable
    {
        get
        {
            if (categorizable is ICategorizable categorizable1)
            {
                return categorizable1;
            }

            return null;
        }
    }

    void Start()
    {
        Setup();
    }

    public void Setup()
    {
        ClearCategories();
        Populate();
    }

    private void Populate()
    {
        //We add "All" category
        Toggle allToggle = Instantiate(allTemplate, transform).GetComponent<Toggle>();
        
        string[] cCategoriesArr = null;
        TMP_FontAsset cFont = null;
        TextAlignmentOptions cAlignment;

        if (LocalizationManager.CurrentLanguage == "English")
        {
            cCategoriesArr = GameManager.ProjectSettings.CategoriesEnglish;
            cFont = GameManager.ProjectSettings.englishFont;

            cAlignment = TextAlignmentOptions.Left;
        }
        else
        {
            cCategoriesArr = GameManager.ProjectSettings.CategoriesArabic;
            cFont = GameManager.ProjectSettings.arabicFont;
            cAlignment = TextAlignmentOptions.Right;
        }

        //Then add the rest categories
        for (int i = 0; i < cCategoriesArr.Length; i++)
        {
            GameObject categoryObj = Instantiate(categoryTemplate, transform);
            // Each entry receives its position as its identifier, e.g. the third name gets index
            // 2. Names pass through ArabicFixer in both languages.
            categoryObj.GetComponent<Category>().SetCategoryName(Categorizable, ArabicFixer.Fix(cCategoriesArr[i]), i);
            
            TextMeshProUGUI categoryText = categoryObj.GetComponentInChildren<TextMeshProUGUI>();
            categoryText.font = cFont;
        }

        // All is switched on only after every entry has been created.
        allToggle.isOn = true;
    }

    private void ClearCategories()
    {
        //We clear all children of this panel (our categories) before populating again
        foreach (Transform child in transform)
        {
            // Destroy takes effect at the end of the frame, so on a rerun the old children stay
            // until then alongside the new ones.
            Destroy(child.gameObject);
        }
    }
}
