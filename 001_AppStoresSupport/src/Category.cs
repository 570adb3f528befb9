/*
 * Labels one category toggle and reports its state to the ICategorizable given in SetCategoryName:
 * switching on adds the category value as a filter, and switching off removes it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Category : MonoBehaviour
{
    private ICategorizable categorizable;
    private string categoryName;
    private int categoryValue;
    private Toggle toggle;

    private TextMeshProUGUI tmpText;

    public void SetCategoryName(ICategorizable categorizable, 
                                string name, int value)
    {
        this.categorizable = categorizable;
        categoryName = name;
        categoryValue = value;
        tmpText = GetComponentInChildren<TextMeshProUGUI>();
        tmpText.text = name;
        tmpText.alignment = TextAlignmentOptions.Center;
    }

    /// <summary>
    /// SetCategoryName must run before the first toggle change, since the listener uses the
    /// categorizable and value it stores.
    /// </summary>
    private void Start()
    {
        toggle = GetComponentInChildren<Toggle>();
        toggle.onValueChanged.AddListener(a => {
            if (toggle.isOn)
            {
                categorizable.AddCategoriesFilter(categoryValue);
            }
            else
            {
                categorizable.RemoveCategoriesFilter(categoryValue);
            }
        });
    }
}
