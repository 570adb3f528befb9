/*
 * Fills the detail view for a selected room or artist from a dictionary of database fields, and
 * wires up the actions it offers. SetGalleryData stores the dictionary, sets text, fonts and
 * alignment for the current language, loads the thumbnail and configures the optional controls.
 * Every button handler reads the stored dictionary, so SetGalleryData must run before any of them
 * is pressed. Start caches the public rooms, artists and browse panels those handlers use.
 * Optional controls are configured only when assigned, and the listeners added per gallery are
 * replaced each time.
 */
using ArabicSupport;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GalleryInfoPanel : MonoBehaviour
{
    [Header("Gallery Info")]
    [SerializeField]
    private TextMeshProUGUI title;
    [SerializeField]
    private TextMeshProUGUI subtitle;
    [SerializeField]
    private TextMeshProUGUI description;
    [SerializeField]
    private TextMeshProUGUI country;
    [SerializeField]
    private Image thumbnail;
    [SerializeField]
    private GameObject loadingIndicator;

    [Header("Buttons")]
    [SerializeField]
    private Button backButton;
    [SerializeField]
    private Button artistGalleriesButton;
    [SerializeField]
    private Button shareButton;

    [Header("Essential Elements")]
    [SerializeField]
    private UI_Panels parentPanel;       

    [Header("Optional Elements")]
    [Header("Social Media Icons")]
    [SerializeField]
    private GameObject socialGrid;
    /// <summary>
    /// Indexed in parallel with the link list built in SetupSocialGrid. Each position that has a
    /// link needs a sprite at the same index.
    /// </summary>
    [SerializeField]
    private Sprite[] socialMediaSprites;
    [SerializeField]
    private GameObject socialIconTemplate;

    [Header("Gallery Special Controls")]
    [SerializeField]
    private Button enterButton;
    [SerializeField]
    private Button reportButton;
    [SerializeField]
    private Button artistProfileButton;

    [Header("Default Thumbnail")]
    [SerializeField]
    private Sprite defaultArtistThumbnail;

    /// <summary>
    /// Replaced by each SetGalleryData call. LoadThumbnail compares it by reference to drop
    /// downloads that belong to earlier data.
    /// </summary>
    private Dictionary<string, System.Object> result;
    private PublicRoomsPanel publicRoomsPanel;
    private ArtistsPanel artistsPanel;
    private BrowsePanel roomsBrowsePanel;

    private void Start()
    {
        publicRoomsPanel = UIManager.Instance.GetPanel<PublicRoomsPanel>();
        artistsPanel = UIManager.Instance.GetPanel<ArtistsPanel>();
        // The browse panel is reached through the public rooms panel, so that panel has to be
        // found here first.
        roomsBrowsePanel = publicRoomsPanel.GetBrowsePanel();

        // Opens the public rooms panel through OpenSilently, then shows its browse view filtered
        // to the current author.
        artistGalleriesButton.onClick.AddListener(() =>
        {
            publicRoomsPanel.OpenSilently();
            ShowRoomsByAuthor();
        });

        // Share is optional. Its handler reads roomID from the current data when clicked.
        if (shareButton)
        {
            shareButton.onClick.AddListener(() =>
            {
                UIManager.Instance.GetPanel<SharePanel>().Open((string)result["roomID"]);
            });
        }
    }

    public void SetGalleryData(Dictionary<string, System.Object> result)
    {
        this.result = result;
        SetTitle(result);
        SetSubtitle(result);
        SetDescription(result);
        SetCountry(result);
        SetAlignment();
        // Uses the same URL preference as the grid cell: thumbnailURL first, then photoURL.
        string thumbnailURL = (string)result.GetValueOrDefault("thumbnailURL") ?? (string)result.GetValueOrDefault("photoURL");
        SetThumbnail(thumbnailURL);
        artistGalleriesButton.gameObject.SetActive(true);        

        SetupOptionalElements(result);
    }

    private void SetCountry(Dictionary<string, object> result)
    {
        string[] Countries;
        if (LocalizationManager.CurrentLanguage == "English")
        {
            Countries = GameManager.EnglishCountries;
            country.font = GameManager.ProjectSettings.englishFont;
        }
        else
        {
            Countries = GameManager.ArabicCountries;
            country.font = GameManager.ProjectSettings.arabicFont;
        }

        // The country value is a numeric string index into the list for the current language, e.g.
        // "0" gives the first name. Unlike the grid cell, this reads the key directly, so the data
        // must contain country.
        country.text = Countries[int.Parse((string)result["country"])].ToUpper();
    }

    private void SetSubtitle(Dictionary<string, System.Object> result)
    {
        // authorName is preferred, with title as the fallback.
        string subtitle = (string)(result.GetValueOrDefault("authorName") 
            ?? result.GetValueOrDefault("title"));

        if (LanguageUtils.HasArabicCharacter(subtitle))
        {
            // Arabic text is uppercased before it is reshaped; other text is shown as stored,
            // without uppercasing.
            this.subtitle.text = ArabicFixer.Fix(subtitle.ToUpper(), true, false);
            this.subtitle.font = GameManager.ProjectSettings.arabicFont;
        }
        else
        {
            this.subtitle.text = subtitle;
            this.subtitle.font = GameManager.ProjectSettings.englishFont;
        }
    }

    private void SetTitle(Dictionary<string, System.Object> result)
    {
        string title = (string)(result.GetValueOrDefault("roomName") 
            ?? result.GetValueOrDefault("fullName"));

        if (LanguageUtils.HasArabicCharacter(title))
        {
            this.title.text = ArabicFixer.Fix(title.ToUpper(), true, false);
            this.title.font = GameManager.ProjectSettings.arabicFont;
        }
        else
        {
            this.title.text = title;
            this.title.font = GameManager.ProjectSettings.englishFont;
        }
    }

    private void SetDescription(Dictionary<string, System.Object> result)
    {
        string desc = (string)(result.GetValueOrDefault("description")
            ?? result.GetValueOrDefault("bio"));

        if (LanguageUtils.HasArabicCharacter(desc))
        {
            string lines = ArabicFixer.Fix(desc,true,false);
            // The right-to-left flag is set here and cleared in the other branch, so a reused
            // label does not keep the previous description's direction.
            description.isRightToLeftText = true;
            description.text = new string(lines.ToCharArray().Reverse().ToArray());// Reverse the string to correct bug

            description.font = GameManager.ProjectSettings.arabicFont;             
        }
        else
        {
            description.isRightToLeftText = false;
            description.text = desc;
            description.font = GameManager.ProjectSettings.englishFont;
        }
    }

    private void SetAlignment()
    {
        // Alignment follows the interface language, not the text, so an English title shown in
        // Arabic mode is right-aligned.
        if (LocalizationManager.CurrentLanguage == "English")
        {
            title.alignment = TextAlignmentOptions.Left; 
            subtitle.alignment = TextAlignmentOptions.Left;
            country.alignment = TextAlignmentOptions.Left;
            description.alignment = TextAlignmentOptions.Left;
        }
        else
        {
            title.alignment = TextAlignmentOptions.Right;
            subtitle.alignment = TextAlignmentOptions.Right;
            country.alignment = TextAlignmentOptions.Right;
            description.alignment = TextAlignmentOptions.Right;
        }
    }

    private void SetupOptionalElements(Dictionary<string, System.Object> result)
    {
        if (enterButton != null)
        {
            this.enterButton.gameObject.SetActive(true);
            // GetSceneName and the roomID lookup need theme, size and roomID in the data.
            SetupEnterButton(GetSceneName(), (string)result["roomID"]);
        }

        if (reportButton != null)
        {
            // The last room's listeners go first, so one click fires once, for this room.
            reportButton.onClick.RemoveAllListeners();
            reportButton.onClick.AddListener(()=> publicRoomsPanel.ShowReportPanel(result));
        }

        if (artistProfileButton != null)
        {
            // The listener is replaced each time. A click fetches the author's user record by
            // authorID, opens the artists panel through OpenSilently and shows that record.
            artistProfileButton.onClick.RemoveAllListeners();
            artistProfileButton.onClick.AddListener(()=> 
            {
                DatabaseManager.Instance.GetUserByID((string)result["authorID"], user => 
                {
                    artistsPanel.OpenSilently();
                    artistsPanel.ShowGalleryInfo(user);
                });
            });
        }

        SetupSocialGrid(result);
    }

    private string GetSceneName()
    {
        // Since we recieved the rooms from database we use the theme and size indices to get the scene name
        return RoomUtils.GetSceneName((string)result["theme"], (string)result["size"]);
    }

    private void SetupSocialGrid(Dictionary<string, System.Object> result)
    {
        if (socialGrid != null)
        {
            // Order matters: index i picks both the link and its icon, e.g. a twitter value at
            // position 2 gets socialMediaSprites[2].
            List<string> socialLinks = new List<string>();
            socialLinks.Add((string)result.GetValueOrDefault("website"));
            socialLinks.Add((string)result.GetValueOrDefault("facebook"));
            socialLinks.Add((string)result.GetValueOrDefault("twitter"));
            socialLinks.Add((string)result.GetValueOrDefault("instagram"));
            socialLinks.Add((string)result.GetValueOrDefault("youtube"));
            socialLinks.Add((string)result.GetValueOrDefault("snapchat"));

            // Icons from the previous gallery are removed first. Destroy takes effect at the end
            // of the frame, so old and new icons share the grid until then.
            EmptySocialGrid();
            for (int i = 0; i < socialLinks.Count; i++)
            {
                // Empty or missing links get no icon, so later icons move up with no gap.
                if (!StringUtilities.IsNullOrEmpty(socialLinks[i]))
                {
                    GameObject socialIcon = Instantiate(socialIconTemplate, socialGrid.transform);
                    socialIcon.GetComponent<Image>().sprite = socialMediaSprites[i];
                    socialIcon.GetComponent<SocialIcon>().SetURL(socialLinks[i]);
                }
            }
        }
    }

    private void EmptySocialGrid()
    {
        foreach (Transform child in socialGrid.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void ShowRoomsByAuthor()
    {
        // Takes authorName, falling back to fullName, as the filter before showing the browse
        // view.
        string authorName = (string)(result.GetValueOrDefault("authorName") ?? result.GetValueOrDefault("fullName"));
        roomsBrowsePanel.SetAuthorName(authorName);
        publicRoomsPanel.ShowBrowse();
    }

    private void SetupEnterButton(string sceneName, string roomID)
    {
        // The previous listener is removed so that one click starts only the room currently shown.
        enterButton.onClick.RemoveAllListeners();
        enterButton.onClick.AddListener(() =>
        {
            GameInstance gi = new GameInstance();
            // Shop credentials are read from the stored data at click time, while the scene name
            // and room ID are the values captured when the button was set up.
            gi.ShopifyAccessToken = (string)result.GetValueOrDefault("accessToken");
            gi.ShopifyStoreURL = (string)result.GetValueOrDefault("shopDomain");
            gi.SceneName = sceneName;
            gi.RoomID = roomID;
            gi.IsAuthorMode = false;
            // Runs in non-author mode, loads a new scene and carries over the current session
            // type. SetupGame must come before StartGame.
            gi.IsLoadingNewScene = true;
            gi.SessionType = GameManager.SessionType;

            GameManager.Instance.SetupGame(gi);
            GameManager.Instance.StartGame();
        });
    }

    private bool ValidateThumbnailURL(string thumbnailURL)
    {
        if (StringUtilities.IsNullOrEmpty(thumbnailURL))
            return false;
        else
            return true;
    }

    private void SetThumbnail(string thumbnailURL)
    {
        // Cleared first so the previous gallery's image does not show while the new one loads.
        thumbnail.sprite = null;

        if (ValidateThumbnailURL(thumbnailURL))
        {
            thumbnail.color = Color.black;
            loadingIndicator.SetActive(true);
            StartCoroutine(LoadThumbnail(thumbnailURL));
        }
        else
        {
            loadingIndicator.SetActive(false);
            LoadLocalThumbnail();
        }
    }

    IEnumerator LoadThumbnail(string url)
    {
        // A gallery shown while this one's image downloads keeps its own thumbnail.
        var gallery = result;
        using WWW www = new WWW(url);
        yield return www;

        // When the data has changed, both the thumbnail and the loading indicator are left to the
        // newer load.
        if (gallery != result) yield break;
        // Only the texture is checked; when it is null, the local image is used instead.
        if (www.texture != null)
        {
            thumbnail.color = Color.white;
            // The sprite covers the whole texture, with its pivot at the bottom-left corner.
            thumbnail.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        }
        else
        {
            LoadLocalThumbnail();
        }
        loadingIndicator.SetActive(false);
    }

    private void LoadLocalThumbnail()
    {
        thumbnail.color = Color.white;
        // A default artist thumbnail, when assigned, is used for every fallback, rooms included.
        // Otherwise the theme index picks a scene icon, e.g. theme "1" gives scenes[1].
        if (defaultArtistThumbnail != null)
        {
            thumbnail.sprite = defaultArtistThumbnail;
        }
        else
        {
            int themeIndex = int.Parse((string)result["theme"]);
            thumbnail.sprite = GameManager.ProjectSettings.projectScenes.scenes[themeIndex].sceneIcon;
        }
    }
}
