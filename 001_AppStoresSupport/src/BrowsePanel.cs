/*
 * Shows rooms or users as pages of gallery cells. Activate destroys old pages and requests data
 * chosen by parentPanel. OnSuccess filters, sorts and splits the records into one instantiated
 * grid per page, and ShowGrid switches pages. Country and category filters and the sort method are
 * read only when a result set arrives, so changing them affects the next fetch. The author name is
 * used by one fetch and then cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BrowsePanel : MonoBehaviour, ISortable, ICategorizable
{
    [SerializeField] private UI_Panels parentPanel = UI_Panels.NONE;
    /// <summary>
    /// A float, so the page count division in OnSuccess is not integer division.
    /// </summary>
    [SerializeField] private float cellsPerGrid = 16f;
    [SerializeField] private GameObject gridCellTemplate = null;
    [SerializeField] private GameObject gridTemplate = null;
    [SerializeField] private TextMeshProUGUI maxPageCountText = null;
    [SerializeField] private TextMeshProUGUI currentPageCountText = null;
    [SerializeField] private Button nextPageButton = null;
    [SerializeField] private Button prevPageButton = null;
    [SerializeField] private TMP_InputField searchField = null;
    [SerializeField] private GameObject browserLoading = null;

    /// <summary>
    /// One-based visible page; ShowGrid pulls it back into 1..maxPageCount.
    /// </summary>
    private int currentPageCount;
    private int maxPageCount;
    private List<GameObject> grids = new List<GameObject>();
    private List<int> categoriesFilter = new List<int>();
    private List<int> countriesFilter = new List<int>();

    // A list of dictionaries to hold all of our results
    private List<Dictionary<string, object>> results;

    private SortMethod currentSortMethod = SortMethod.DATE_DEC;
    /// <summary>
    /// When set, the next PublicRoomsPanel fetch lists this author's rooms instead of searching.
    /// </summary>
    private string authorName = string.Empty;
    
    public void SetAuthorName(string authorName)
    {
        this.authorName = authorName;
    }
    
    public void SetSortMethod(SortMethod sortMethod)
    {
        currentSortMethod = sortMethod;
    }

    public void NextPage()
    {
        // The counter moves before ShowGrid checks it, and past the last page ShowGrid sets it
        // back. For example, NextPage on page 3 of 3 leaves page 3 showing.
        ShowGrid(++currentPageCount);
    }

    public void PreviousPage()
    {
        ShowGrid(--currentPageCount);
    }

    public void Activate()
    {
        browserLoading.SetActive(true);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Old pages go first so the new results are not added to them; the loading indicator stays
        // on until OnSuccess.
        ClearGridCells();
        PopulateGrid();
    }

    private void OnDisable()
    {
        ClearGridCells();
    }

    private void ClearGridCells()
    {
        foreach (GameObject grid in grids)
        {
            Destroy(grid);
        }
        grids = new List<GameObject>();
    }

    private void PopulateGrid()
    {
        currentPageCount = 1;

        // Search text is lower-cased before the query. Any other panel value sends no request, so
        // OnSuccess never runs.
        if (parentPanel == UI_Panels.PublicRoomsPanel)
        {
            if (StringUtilities.IsNullOrEmpty(authorName))
            {
                DatabaseManager.Instance.GetPublicRoomsAsync(
                    searchField.text.ToLower(), OnSuccess);
            }
            else
            {
                DatabaseManager.Instance.GetRoomsByAuthorName(
                    authorName, OnSuccess);
            }
        }
        else if (parentPanel == UI_Panels.ArtistsPanel)
        {
            DatabaseManager.Instance.GetUsers(
                searchField.text.ToLower(), OnSuccess);
        }
    }

    private void ShowBrowse()
    {
        if (parentPanel == UI_Panels.PublicRoomsPanel)
        {
            UIManager.Instance.GetPanel<PublicRoomsPanel>().ShowBrowse();
        }
        else
        {
            UIManager.Instance.GetPanel<ArtistsPanel>().ShowBrowse();
        }
    }

    /// <summary>
    /// Descending orders are ascending orders reversed, so records with equal keys also swap order.
    /// Dates are read as long, and names come from the field named by resultName.
    /// </summary>
    private void Sort(string resultName)
    {
        switch (currentSortMethod)
        {
            case SortMethod.DATE_ASC:
                results = results.OrderBy(
                        result => (long)result["creationDate"]).ToList();
                break;

            case SortMethod.DATE_DEC:
                results = results.OrderBy(
                        result => (long)result["creationDate"]).Reverse()
                        .ToList();
                break;

            case SortMethod.NAME_ASC:
                results = results.OrderBy(
                        result => (string)result[resultName]).ToList();
                break;

            case SortMethod.NAME_DEC:
                results = results.OrderBy(
                        result => (string)result[resultName]).Reverse().ToList();
                break;

        }
    }

    private void OnSuccess(List<Dictionary<string, object>> results)
    {
        authorName = string.Empty;
        this.results = results;

        ApplyFilters();

        string sortKey = parentPanel == UI_Panels.PublicRoomsPanel ? "roomName" : "fullName";

        Sort(sortKey);

        // Create the necessary grids to display this number of results.
        int resultLength = this.results.Count;
        // Example: 35 results with 16 cells per grid give Ceil(2.1875) = 3 pages holding 16, 16
        // and 3 cells.
        float numOfGrids = Mathf.Ceil(resultLength / cellsPerGrid);

        maxPageCount = (int)numOfGrids;

        UpdatePagination();

        int resultIndex = 0;
        for (int i = 0; i < numOfGrids; i++)
        {
            GameObject grid = Instantiate(gridTemplate, transform);
            grids.Add(grid);

            // The last page takes only what is left, so j stays below resultLength.
            int numOfChildren = Mathf.Min((int)cellsPerGrid, resultLength - resultIndex);

            for (int j = resultIndex; j < resultIndex + numOfChildren; j++)
            {
                GalleryCell cell = Instantiate(gridCellTemplate, grid.transform).GetComponent<GalleryCell>();
                cell.SetGalleryCellData(this.results[j]);
            }

            resultIndex += numOfChildren;
        }

        // With no results maxPageCount is 0, so ShowGrid(1) returns at its first check without
        // touching any grid.
        ShowGrid(1);

        browserLoading.SetActive(false);
    }

    private void ApplyFilters()
    {
        ApplyCountriesFilter();
        ApplyCategoriesFilter();
    }

    /// <summary>
    /// Keeps only records whose country, stored as a string and parsed to int, is in the list. This
    /// filter and the category filter run in turn, so a record must pass both, while one match
    /// within a list is enough.
    /// </summary>
    private void ApplyCountriesFilter()
    {
        if (countriesFilter.Count == 0)
        {
            return;
        }

        // Walking backwards keeps the indexes still to be visited valid after a removal.
        for (int i = results.Count - 1; i > -1; i--)
        {
            int resultCountry = int.Parse((string)results[i]["country"]);
            bool containsCountry = countriesFilter.Any(country =>
                    country == resultCountry);

            if (!containsCountry)
            {
                results.Remove(results[i]);
            }
        }
    }

    private void ApplyCategoriesFilter()
    {
        if (categoriesFilter.Count == 0)
        {
            return;
        }

        for (int i = results.Count - 1; i > -1; i--)
        {
            int resultCategory = int.Parse((string)results[i]["category"]);
            bool containsCategory = categoriesFilter.Any(category =>
                category == resultCategory);

            if (!containsCategory)
            {
                results.Remove(results[i]);
            }
        }
    }

    /// <summary>
    /// Adding a code already present, or removing one that is absent, does nothing; otherwise the
    /// owning panel's ShowBrowse is called.
    /// </summary>
    public void AddCategoriesFilter(int category)
    {
        if (!categoriesFilter.Contains(category))
        {
            categoriesFilter.Add(category);
            ShowBrowse();
        }
    }

    public void RemoveCategoriesFilter(int category)
    {
        if (categoriesFilter.Contains(category))
        {
            categoriesFilter.Remove(category);
            ShowBrowse();
        }
    }

    public void AddCountriesFilter(int country)
    {
        if (!countriesFilter.Contains(country))
        {
            countriesFilter.Add(country);
            ShowBrowse();
        }
    }

    public void RemoveCountriesFilter(int country)
    {
        if (countriesFilter.Contains(country))
        {
            countriesFilter.Remove(country);
            ShowBrowse();
        }
    }

    /// <summary>
    /// Makes grid panelNum (one-based) the only active one and starts thumbnails for its cells
    /// alone, so each page loads images when shown. Out-of-range numbers only reset
    /// currentPageCount.
    /// </summary>
    private void ShowGrid(int panelNum)
    {
        if (panelNum > maxPageCount)
        {
            currentPageCount = maxPageCount;
            return;
        }

        if (panelNum < 1)
        {
            currentPageCount = 1;
            return;
        }

        int i;
        for (i = 0; i < grids.Count; i++)
        {
            grids[i].SetActive(false);
        }

        grids[panelNum - 1].SetActive(true);

        foreach (Transform child in grids[panelNum - 1].transform)
        {
            child.gameObject.GetComponent<GalleryCell>().StartLoadingThumbnail();
        }

        UpdatePagination();
    }

    private void UpdatePagination()
    {
        maxPageCountText.text = maxPageCount.ToString();
        currentPageCountText.text = currentPageCount.ToString();
    }
}
