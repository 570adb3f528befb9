/*
 * Builds the form for a new room. AfterOpen fills the status, category and theme dropdowns in the
 * current language, and choosing a theme refills the size dropdown from that scene's variations.
 * Create reads every field into roomData and checks it with ValidateInput. Only when the check
 * passes does it hand the dictionary to DatabaseManager.CreateRoom and switch to the rooms list.
 * Dropdown values are stored as strings. The theme value goes through shownScenes, so the stored
 * number is an index into the full scene array rather than the dropdown position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using ArabicSupport;
using TMPro;
using I2.Loc;

public class CreateRoomPanel : UiPanel
{
    [SerializeField] TMP_InputField roomName = null;
    [SerializeField] TMP_InputField thumbnailURL = null;
    [SerializeField] TMP_InputField description = null;
    [SerializeField] TMP_Dropdown category = null;
    [SerializeField] TMP_Dropdown size = null;
    [SerializeField] TMP_Dropdown theme = null;
    [SerializeField] TMP_Dropdown status = null;
    [SerializeField] TMP_InputField tags = null;
    [SerializeField] TextMeshProUGUI error = null;
    [SerializeField] Image themeImage = null;
    [SerializeField] GameObject loadingPanel;

    /// <summary>
    /// Rebuilt from scratch by each CollectInput call. ValidateInput reads the name and description
    /// back out of it, so it must be filled first.
    /// </summary>
    Dictionary<string, object> roomData;
    SceneData[] scenes;
    // The scenes index of each theme option shown.
    List<int> shownScenes = new List<int>();
    /// <summary>
    /// Handed to ErrorPopup.Show along with each validation message.
    /// </summary>
    CanvasGroup hideable;
    private void Awake()
    {
        hideable = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Called after the panel is opened
    /// </summary>
    public override void AfterOpen()
    {
        // Read on each open; every option builder below indexes this array.
        scenes = GameManager.ProjectSettings.projectScenes.scenes;

        SetStatusOptions();
        SetCategoryOptions();
        SetThemeAndSizeOptions();
    }

    void SetStatusOptions()
    {
        string[] arOptions = new string[] { ArabicFixer.Fix("عام"), ArabicFixer.Fix("خاص") };
        string[] enOptions = new string[] { "Public", "Private" };
        // Any language other than exactly "English" gets the Arabic labels.
        string[] options = LocalizationManager.CurrentLanguage == "English" ? enOptions : arOptions;

        status.ClearOptions();
        status.AddOptions(new List<string>(options));
        // A new room defaults to the second option, Private.
        status.value = 1;
    }

    void SetThemeAndSizeOptions()
    {
        List<TMP_Dropdown.OptionData> themesOptions = new List<TMP_Dropdown.OptionData>();
        // Cleared before rebuilding so a reopened panel does not keep old indexes. Example: for a
        // non-PLUS user with scenes [A, B(plus), C], the options are A and C and shownScenes
        // becomes [0, 2].
        shownScenes.Clear();
        foreach (var scene in scenes)
        {
            // Non-PLUS users skip isPlus scenes, so each option keeps its scenes index.
            if (GameManager.UserType == DatabaseManager.USER_TYPE.PLUS || !scene.isPlus)
            {
                themesOptions.Add(new TMP_Dropdown.OptionData(GetThemeName(scene), GetSceneIcon(scene)));
                shownScenes.Add(System.Array.IndexOf(scenes, scene));
            }
        }

        theme.ClearOptions();
        theme.AddOptions(themesOptions);

        // Each change of the theme dropdown runs OnThemeSelected with the dropdown position.
        theme.onValueChanged.AddListener(index => OnThemeSelected(index));

        // Brings the size dropdown and image in line with the first shown option. If no scene is
        // shown, shownScenes[0] does not exist and this throws.
        OnThemeSelected(0);
    }

    void OnThemeSelected(int index)
    {
        // Index is a dropdown position; its scene is the one that the option shows.
        index = shownScenes[index];
        // A theme without variations hides both the size dropdown and its parent, and CollectInput
        // reads that hidden state to store size "0".
        if (!scenes[index].hasVariations)
        {
            size.gameObject.SetActive(false);
            size.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            size.gameObject.SetActive(true);
            size.transform.parent.gameObject.SetActive(true);
            var sceneSizes = scenes[index].sceneVariations.Select(variation => GetVariationName(variation)).ToList();
            size.ClearOptions();
            size.AddOptions(sceneSizes);
        }
        themeImage.sprite = scenes[index].sceneIcon;
    }

    void SetCategoryOptions()
    {
        string[] categories = LocalizationManager.CurrentLanguage == "English" ? GameManager.ProjectSettings.CategoriesEnglish : GameManager.ProjectSettings.CategoriesArabic;
        // ArabicFixer is applied to whichever list was chosen, English included.
        categories = categories.Select(x => ArabicFixer.Fix(x)).ToArray();
        category.ClearOptions();
        category.AddOptions(new List<string>(categories));
    }

    string GetThemeName(SceneData sceneData)
    {
        return LocalizationManager.CurrentLanguage == "English" ? sceneData.sceneName : ArabicFixer.Fix(sceneData.sceneNameArabic);
    }

    string GetVariationName(SceneVariation variation)
    {
        return LocalizationManager.CurrentLanguage == "English" ? variation.variationName : ArabicFixer.Fix(variation.variationNameArabic);
    }

    Sprite GetSceneIcon(SceneData sceneData)
    {
        return sceneData.sceneIcon;
    }


    public void Create()
    {
        // Order matters here: ValidateInput reads roomData, so CollectInput must run before it. On
        // success no result of CreateRoom is checked; the panel closes right after the call.
        error.text = string.Empty;
        CollectInput();
        string validationMsg = ValidateInput();
        if (validationMsg.IsNullOrEmpty())
        {
            loadingPanel.SetActive(true);
            DatabaseManager.Instance.CreateRoom(roomData);
            Close();
            UIManager.Instance.OpenPanel(UI_Panels.MyRoomsPanel);
        }
        else
        {
            ErrorPopup.Instance.Show(validationMsg, "ERROR", hideable);
        }
    }
    void CollectInput()
    {
        roomData = new Dictionary<string, object>();
        // The name is lowercased before storing, so validation checks the lowercased text.
        roomData.Add("roomName", roomName.text.ToLower());
        roomData.Add("thumbnailURL", thumbnailURL.text.Trim());
        roomData.Add("description", description.text);
        // Appending string.Empty turns the int into its decimal text; for example, 3 becomes "3".
        roomData.Add("category", category.value + string.Empty);
        // A theme without variations gets size "0", which RoomUtils.GetSceneName passes over.
        roomData.Add("size", size.gameObject.activeSelf ? size.value + string.Empty : "0");
        // Stores the full scene index. With shownScenes [0, 2], dropdown position 1 is saved as
        // "2".
        roomData.Add("theme", shownScenes[theme.value] + string.Empty);
        roomData.Add("status", status.value + string.Empty);
        roomData.Add("tags", GetTagsList());
    }


    /// <summary>
    /// Returns whether or not the input is valid
    /// If valid, returns string.Empty
    /// </summary>
    /// <returns></returns>
    string ValidateInput()
    {
        // These casts assume CollectInput has just stored strings under both keys.
        string name = (string)roomData["roomName"];
        string description = (string)roomData["description"];

        //we need the name at least, so there cannot be an empty string in the name
        if (name.IsNullOrEmpty())
            return "Please enter room name";
        if (LanguageUtils.IsBilingual(name) || LanguageUtils.IsBilingual(description))
            return "Fields can either be in english, or arabic but not both";
        return string.Empty;
    }

    string[] GetTagsList()
    {
        // Example: " Food, fun ,," splits into four parts and becomes ["food", "fun", "", ""].
        // Empty parts between commas stay in the array.
        string[] tagList = tags.text.Split(',');
        for (int i = 0; i < tagList.Length; i++)
        {
            tagList[i] = tagList[i].Trim().ToLower();
        }
        // An empty field splits into a single empty string, and only that case becomes a
        // zero-length array.
        if (tagList.Length == 1 && tagList[0] == string.Empty)
            tagList = new string[0];
        return tagList;
    }
}
