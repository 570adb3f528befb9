/*
 * Displays one gallery entry, a room or an artist, as a clickable grid cell. Data arrives directly
 * through SetGalleryCellData, or by ID through SetGalleryCellIDData, whose database lookups call
 * back into SetAndLoad. The cell stores the dictionary, fills the title and subtitle, then loads a
 * thumbnail from a remote URL with a coroutine or falls back to a bundled sprite. A click opens
 * the detail view on the public rooms panel when the data has a roomName key, and on the artists
 * panel otherwise.
 */
using ArabicSupport;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GalleryCell : MonoBehaviour
{
    [Header("Grid Cell Elements")]
    [SerializeField]
    private TMPro.TextMeshProUGUI galleryTitle;
    [SerializeField]
    private TMPro.TextMeshProUGUI galleryAuthorName;
    [SerializeField]
    private Image galleryThumbnail;
    [SerializeField]
    private GameObject loadingIndicator;

    /// <summary>
    /// Holds the last dictionary passed to SetGalleryCellData. The click handler and the thumbnail
    /// loaders all read it, so it must be set before the cell is clicked or StartLoadingThumbnail
    /// runs.
    /// </summary>
    Dictionary<string, System.Object> result;
    /// <summary>
    /// Set true only after a downloaded sprite or a theme icon is applied. The default user photo
    /// leaves it false, so a later StartLoadingThumbnail call tries again.
    /// </summary>
    private bool thumbnailLoaded = false;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Only the presence of roomName is checked; every other dictionary goes to the artists
            // panel.
            if (result.ContainsKey("roomName"))
            {
                UIManager.Instance.GetPanel<PublicRoomsPanel>().ShowGalleryInfo(result);
            }
            else
            {
                UIManager.Instance.GetPanel<ArtistsPanel>().ShowGalleryInfo(result);
            }
        });
    }

    private void OnDisable()
    {
        // Stops any download in progress. Because thumbnailLoaded is still false afterwards, a
        // later StartLoadingThumbnail call starts the download again.
        StopAllCoroutines();
    }

    public void SetGalleryCellIDData(bool isRoom, string id)
    {
        if (isRoom)
        {
            DatabaseManager.Instance.GetRoomByID(id, SetAndLoad);
        }
        else
        {
            DatabaseManager.Instance.GetUserByID(id, SetAndLoad);
        }
    }

    /// <summary>
    /// Serves as the callback for both database lookups, and stores the data before loading the
    /// thumbnail, which reads the stored dictionary.
    /// </summary>
    public void SetAndLoad(Dictionary<string, object> result)
    {
        SetGalleryCellData(result);
        StartLoadingThumbnail();
    }

    public void SetGalleryCellData(Dictionary<string, object> result)
    {
        this.result = result;
        // Reset so that new data gets its own thumbnail even if the previous data's image had
        // finished loading.
        thumbnailLoaded = false;
        SetTitle(result);
        SetSubtitle(result);
    }

    private void SetSubtitle(Dictionary<string, object> result)
    {
        // English uses the English list; every other language uses the Arabic list.
        string[] cCountriesArr = LocalizationManager.CurrentLanguage == "English" ?
            GameManager.EnglishCountries : GameManager.ArabicCountries;

        // Without an authorName the subtitle is a country name, and the country value is a string
        // index, e.g. "3" selects the fourth entry of the chosen list. In that case a missing or
        // non-numeric country makes int.Parse throw.
        string subtitle = (string)result.GetValueOrDefault("authorName")
            ?? cCountriesArr[int.Parse((string)result.GetValueOrDefault("country"))];

        if (LanguageUtils.HasArabicCharacter(subtitle))
        {
            galleryAuthorName.font = GameManager.ProjectSettings.arabicFont;
        }
        else
        {
            galleryAuthorName.font = GameManager.ProjectSettings.englishFont;
        }

        // Only author names go through ArabicFixer; country names are shown as stored in the list.
        if (result.GetValueOrDefault("authorName") != null)
        {
            subtitle = ArabicFixer.Fix(subtitle);
        }

        galleryAuthorName.text = subtitle.ToUpper();
    }

    private void SetTitle(Dictionary<string, object> result)
    {
        string title = (string)(result.GetValueOrDefault("roomName")
            ?? result.GetValueOrDefault("fullName"));

        if (LanguageUtils.HasArabicCharacter(title))
        {
            // Arabic titles are reshaped before uppercasing, and other titles are uppercased as
            // they are.
            title = ArabicFixer.Fix(title,true, false);
            galleryTitle.font = GameManager.ProjectSettings.arabicFont;
        }
        else
        {
            galleryTitle.font = GameManager.ProjectSettings.englishFont;
        }

        galleryTitle.text = title.ToUpper();
    }

    private bool ValidateThumbnailURL(string thumbnailURL)
    {
        if (StringUtilities.IsNullOrEmpty(thumbnailURL))
            return false;
        else
            return true;
    }

    public void StartLoadingThumbnail()
    {
        // Once a remote or theme image is set for this data, later calls keep it instead of
        // downloading again.
        if (thumbnailLoaded)
        {
            return;
        }

        // thumbnailURL is preferred, and photoURL is the fallback key.
        string thumbnailURL = (string)(result.GetValueOrDefault("thumbnailURL")
            ?? result.GetValueOrDefault("photoURL"));

        if (ValidateThumbnailURL(thumbnailURL))
        {
            // The black tint hides the old sprite while the download runs; white is restored once
            // an image is set.
            galleryThumbnail.color = Color.black;
            loadingIndicator.SetActive(true);
            // A coroutine cannot start on an inactive object, so an inactive cell shows the
            // indicator without downloading. Since thumbnailLoaded stays false, a later call after
            // activation starts the download.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(LoadThumbnail(thumbnailURL));
            }
        }
        else
        {
            LoadLocalThumbnail();
        }
    }

    private void LoadLocalThumbnail()
    {
        galleryThumbnail.color = Color.white;
        
        // Data with fullName gets the shared default photo. Other data uses the icon of the scene
        // at its theme index, e.g. theme "2" picks scenes[2].
        if (result.ContainsKey("fullName"))
        {
            galleryThumbnail.sprite = GameManager.ProjectSettings.defaultUserPhoto;
        }
        else
        {
            int themeIndex = int.Parse((string)result["theme"]);            
            galleryThumbnail.sprite = GameManager.ProjectSettings.projectScenes.scenes[themeIndex].sceneIcon;
            thumbnailLoaded = true;
        }
    }

    IEnumerator LoadThumbnail(string url)
    {
        using (WWW www = new WWW(url))
        {
            // Suspends until the request completes, whether it succeeds or fails.
            yield return www;
            // On an error or a missing texture the local image is used instead, which also clears
            // the black loading tint.
            if (www.error == null && www.texture != null)
            {
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));

                galleryThumbnail.color = Color.white;
                galleryThumbnail.sprite = sprite;
                thumbnailLoaded = true;
            }
            else
            {
                LoadLocalThumbnail();
            }
            // The indicator is hidden after both outcomes.
            loadingIndicator.SetActive(false);
        }
    }
}
