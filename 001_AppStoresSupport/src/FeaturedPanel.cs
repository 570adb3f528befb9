/*
 * Fills a fixed set of child GalleryCells with featured rooms or users. Activate hides every cell
 * and asks for featured IDs. When some come back, cells are filled by ID; when none do, the first
 * records of an unfiltered room or user query are shown instead. Cells without data stay hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeaturedPanel : MonoBehaviour
{
    [SerializeField] private UI_Panels parentPanel = UI_Panels.NONE;
    [SerializeField] private GameObject browserLoading = null;

    public void Activate()
    {
        browserLoading.SetActive(true);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        ClearGridCells();
        PopulateGridCells();
    }
    
    private void PopulateGridCells()
    {
        if (DatabaseManager.Instance == null) return;

        if(parentPanel == UI_Panels.ArtistsPanel)
        {
            DatabaseManager.Instance.GetFeaturedUsers(OnFeaturedSuccess);
        }
        else
        {
            DatabaseManager.Instance.GetFeaturedRooms(OnFeaturedSuccess);
        }

        
    }

    private void OnFeaturedSuccess(List<string> results)
    {
        // As in PopulateGridCells, only the ArtistsPanel's cells are users.
        bool isRoom = parentPanel != UI_Panels.ArtistsPanel;
        if(results.Count > 0)
        {
            GetFeaturedData(isRoom, results);
        }
        else
        {
            GetFirstData(isRoom);
        }
    }

    private void GetFeaturedData(bool isRoom, List<string> results)
    {
        // Each ID fills the child cell at the same index; IDs past the last cell are not shown.
        for (int i = 0; i < results.Count && i < transform.childCount; i++)
        {
            GalleryCell galleryCell = transform.GetChild(i).GetComponent<GalleryCell>();
            galleryCell.SetGalleryCellIDData(isRoom, results[i]);
            galleryCell.gameObject.SetActive(true);
        }
        browserLoading.SetActive(false);
    }

    private void GetFirstData(bool isRoom)
    {
        if (isRoom)
        {
            // An empty search string is passed, and only as many records as there are child cells
            // are used.
            DatabaseManager.Instance.GetPublicRoomsAsync(string.Empty, OnDataSuccess);
        }
        else
        {
            DatabaseManager.Instance.GetUsers(string.Empty, OnDataSuccess);
        }
    }

    /// <summary>
    /// Example: with 6 child cells and 4 records, cells 0 to 3 are filled and shown, and cells 4
    /// and 5 stay hidden from ClearGridCells.
    /// </summary>
    private void OnDataSuccess(List<Dictionary<string, object>> results)
    {
        int childCount = transform.childCount;

        for (int i = 0; i < childCount && i < results.Count; i++)
        {
            GalleryCell galleryCell = transform.GetChild(i).GetComponent<GalleryCell>();
            galleryCell.SetGalleryCellData(results[i]);
            galleryCell.gameObject.SetActive(true);
            galleryCell.StartLoadingThumbnail();
        }
        browserLoading.SetActive(false);
    }

    /// <summary>
    /// Cells are only hidden, not destroyed, since the same child slots are refilled on each
    /// Activate.
    /// </summary>
    private void ClearGridCells()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
