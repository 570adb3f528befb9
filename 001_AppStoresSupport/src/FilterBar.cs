/*
 * Switches the filter bar's drop-down menus so that at most one is open. Each button closes all
 * menus and, if its own menu was closed, opens it, so a second click closes it. The country menu
 * is optional and is skipped everywhere when unassigned, and all menus close whenever the bar is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterBar : MonoBehaviour
{
    [Header("FilterMenu")]
    [SerializeField] private GameObject categoryFilterMenu = null;
    [SerializeField] private GameObject countryFilterMenu = null;
    [SerializeField] private GameObject sortByMenu = null;

    [Header("Buttons")]
    [SerializeField] private Button categoryButton = null;
    [SerializeField] private Button countryButton = null;
    [SerializeField] private Button sortByButton = null;

    private void Start()
    {
        categoryButton.onClick.AddListener(() =>
        {
            if (!categoryFilterMenu.activeSelf)
            {
                HideAllFilterMenus();
                ShowCategoryFilterMenu();
            }
            else
            {
                HideAllFilterMenus();
            }
        });

        // Without a country menu, the country button gets no listener.
        if (countryFilterMenu)
        {
            countryButton.onClick.AddListener(() =>
            {
                if (!countryFilterMenu.activeSelf)
                {
                    HideAllFilterMenus();
                    ShowCountryFilterMenu();
                }
                else
                {
                    HideAllFilterMenus();
                }
            });
        }

        sortByButton.onClick.AddListener(() =>
        {
            if (!sortByMenu.activeSelf)
            {
                HideAllFilterMenus();
                ShowSortByFilterMenu();
            }
            else
            {
                HideAllFilterMenus();
            }
        });
    }

    private void OnEnable()
    {
        HideAllFilterMenus();
    }

    private void HideAllFilterMenus()
    {
        categoryFilterMenu.SetActive(false);
        if (countryFilterMenu)
        {
            countryFilterMenu.SetActive(false);
        }        
        sortByMenu.SetActive(false);
    }

    private void ShowCategoryFilterMenu()
    {
        categoryFilterMenu.SetActive(true);
        // The menu is activated first because GetComponentInChildren skips inactive objects by
        // default; Setup then runs each time the menu opens.
        categoryFilterMenu.GetComponentInChildren<PopulateCategories>().Setup();
    }

    private void ShowCountryFilterMenu()
    {
        countryFilterMenu.SetActive(true);
        countryFilterMenu.GetComponentInChildren<PopulateCountriesList>().Setup();
    }

    private void ShowSortByFilterMenu()
    {
        sortByMenu.SetActive(true);
    }
}
