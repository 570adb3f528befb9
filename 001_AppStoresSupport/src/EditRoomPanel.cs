/*
 * Edits an existing room held as a dictionary. Open(room) stores it, clears the fields and opens
 * the panel. AfterOpen then rebuilds the status, category and theme dropdowns before FillRoomData
 * copies the room's values into them. Edit checks the fields directly and only then writes them
 * back into that same dictionary and passes it to DatabaseManager.EditRoom. Unlike the create
 * form, every scene is listed as a theme, so the dropdown position and the stored theme number are
 * the same index.
 */
using ArabicSupport;
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EditRoomPanel : UiPanel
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

    /// <summary>
    /// The dictionary passed to Open. CollectInput changes it in place.
    /// </summary>
    Dictionary<string, object> room;
    SceneData[] scenes;
    CanvasGroup hideable;
    private void Awake()
    {
        hideable = GetComponent<CanvasGroup>();
    }

    public void Open(Dictionary<string , object> room)
    {
        this.room = room;
        // Values left from a previously edited room are cleared before the panel opens.
        ClearFields();
        Open();
    }

    /// <summary>
    /// Called after the panel is opened
    /// </summary>
    public override void AfterOpen()
    {
        // FillRoomData indexes this array, so it must be read before filling.
        scenes = GameManager.ProjectSettings.projectScenes.scenes;
        
        SetStatusOptions();
        SetCategoryOptions();
        SetThemeAndSizeOptions();

        FillRoomData();
    }

    void SetStatusOptions()
    {
        string[] arOptions = new string[] { ArabicFixer.Fix("عام"), ArabicFixer.Fix("خاص") };
        string[] enOptions = new string[] { "Public", "Private" };
        string[] options = LocalizationManager.CurrentLanguage == "English" ? enOptions : arOptions;

        status.ClearOptions();
        // No default is chosen here; FillRoomData sets the room's status.
        status.AddOptions (new List<string>(options));
    }

    void SetThemeAndSizeOptions()
    {
        // Every scene is included, with no PLUS filter, so an option's position equals its scene
        // index.
        var themesOptions = scenes.Select(scene => new TMP_Dropdown.OptionData(GetThemeName(scene), GetSceneIcon(scene))).ToList();
        theme.ClearOptions();
        theme.AddOptions(themesOptions);

        theme.onValueChanged.AddListener(index => OnThemeSelected(index));

        // Prepares the size list for the first theme; FillRoomData then moves the theme to the
        // room's own.
        OnThemeSelected(0);
    }

    void OnThemeSelected(int index)
    {
        // Themes without variations hide the size dropdown and its parent; otherwise its options
        // are rebuilt from the variations.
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
        string[] categories = LocalizationManager.CurrentLanguage == "English" ?
            GameManager.ProjectSettings.CategoriesEnglish :
            GameManager.ProjectSettings.CategoriesArabic;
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

    void ClearFields()
    {
        roomName.text = string.Empty;
        thumbnailURL.text = string.Empty;
        description.text = string.Empty;
        category.value = 0;
        // The status dropdown is not reset here; FillRoomData always sets it.
        size.value = 0;
        theme.value = 0;
        tags.text = string.Empty;
    }

    /// <summary>
    /// Fetches the information of the room with the specified id, and shows it to the user
    /// </summary>
    void FillRoomData()
    {
        // These casts assume string values under each key. A missing key throws
        // KeyNotFoundException.
        roomName.text = (string)room["roomName"];
        description.text = (string)room["description"];
        thumbnailURL.text = (string)room["thumbnailURL"];

        // The input fields keep the raw text, while their child named Display gets the ArabicFixer
        // output for showing.
        roomName.transform.Find("Display").GetComponent<TextMeshProUGUI>().text = ArabicFixer.Fix(roomName.text, true, false);
        description.transform.Find("Display").GetComponent<TextMeshProUGUI>().text = ArabicFixer.Fix(description.text, true, false);

        // Tags are optional in the stored room. When present, they are read as a List<object> of
        // strings and joined with ", " for the field.
        if (room.ContainsKey("tags"))
        {
            string[] tagList= ((List<object>)room["tags"]).Cast<string>().ToArray();
            tags.text = BoltUtils.Join(tagList, ", ");
        }
        else
            tags.text = string.Empty;

        // The theme is set before the size, so the size options have been rebuilt for the room's
        // theme when its value changed before size.value is applied.
        theme.value = int.Parse ((string)room ["theme"]);
        // A room stored without a size leaves the size dropdown as the theme change left it.
        if (room.ContainsKey("size"))
            size.value = int.Parse ((string)room ["size"]);
        category.value = int.Parse ((string)room ["category"]);
        status.value = int.Parse ((string)room ["status"]);

        // theme.value is also the scene index here, since all scenes are listed in order.
        themeImage.sprite = scenes[theme.value].sceneIcon;
    }

    /// <summary>
    /// Sets the room information with the new values from the input fields
    /// </summary>
    public void Edit()
    {
        error.text = string.Empty;
        // Validation reads the input fields, so a rejected edit leaves the room dictionary
        // untouched.
        string validationMsg = ValidateInput();
        if (validationMsg.IsNullOrEmpty())
        {
            // Only accepted input goes into the room, which the caller's strip shares.
            CollectInput();
            // EditRoom receives the same dictionary object that was passed to Open.
            DatabaseManager.Instance.EditRoom(room);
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
        room["roomName"] = roomName.text.ToLower();
        room["thumbnailURL"] = thumbnailURL.text.Trim();
        room["description"] = description.text;
        room["category"] = category.value + string.Empty;
        // The size is stored from the dropdown even when it is hidden for a theme without
        // variations.
        room["size"] = size.value + string.Empty;
        // No shownScenes-style mapping is needed, because the theme options cover all scenes in
        // order.
        room["theme"] = theme.value + string.Empty;
        room["status"] =  status.value + string.Empty;

        room["tags"] = GetTagsList();
    }

    string[] GetTagsList()
    {
        string[] tagList = tags.text.Split(',');
        for (int i = 0; i < tagList.Length; i++)
        {
            tagList[i] = tagList[i].Trim().ToLower();
        }
        // An empty field splits into one empty string, which becomes a zero-length array.
        if (tagList.Length == 1 && tagList[0] == string.Empty)
            tagList = new string[0];
        return tagList;
    }

    /// <summary>
    /// Returns whether or not the input is valid
    /// If valid, returns string.Empty
    /// </summary>
    /// <returns></returns>
    string ValidateInput()
    {
        // Lowercased like the stored name, so the check matches what CollectInput will save.
        string name = roomName.text.ToLower();
        string description = this.description.text;

        if (name.IsNullOrEmpty())
            return "Please enter room name";
        if (LanguageUtils.IsBilingual(name) || LanguageUtils.IsBilingual(description))
            return "Fields can either be in english, or arabic but not both";
        return string.Empty;
    }
}
