/*
 * The central project configuration asset. It holds feature toggles, player and avatar setup,
 * references to the scene, artwork, input, purchase and building settings assets, camera layer
 * masks, localized lists, database location and UI options. GetStartingCameraMode maps the
 * DefaultCam choice to a camera mode type.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectSettings", menuName = "New Setting File/ProjectSettings", order = 1)]
public class ProjectSettings : ScriptableObject
{
    public string projectVersion = "1.2";

    //project main settings

    public bool internetConnectionRequired = false;
    /// <summary>
    /// When true and not in author mode, the touch UI adds a cart button after loading if the room
    /// has buyable items.
    /// </summary>
    public bool AllowShoppingCart = true;
    public bool enableUserGeneratedContentSystem = false; //User generated content
    public bool enableGuestLogin = true;
    public bool enableUserLogin;
    public bool enableSignlePlayer = true;
    public bool enableMultiPlayer = true;
    public bool enableMultiplayerAutoJoin = false;
    public bool enableTitleScreen = false;
    public bool enableAvatarSelection = true;
    /// <summary>
    /// When false, CamManager drops the first CamMode on its object from the switch cycle.
    /// </summary>
    public bool enableThirdPerson = true;
    public GameObject playerPreafb;
    public List<CharactersGroup> avatarsGroups;
    public float sceneLoadWait = 60;


    public StartingCamMode DefaultCam;

    public ProjectScenes projectScenes;

    public ProjectArtwork projectArtwork;

    public InputSettings inputSettings;

    public PurchaserSettings purchaserSettings;

    /// <summary>
    /// When true, a navigation button is added to the top button row.
    /// </summary>
    public bool AllowNavigationTab = false;

    public BuildingSettings BuildingSettings;

    [Header("Game Camera Settings")]
    public LayerMask CameraRaycastMask;

    public LayerMask playerLayerMask;

    [Header("Categories Settings")]
    public string[] CategoriesEnglish;
    public string[] CategoriesArabic;

    [Header("Fonts")]
    public TMP_FontAsset englishFont;
    public TMP_FontAsset arabicFont;

    [Header("Countries")]
    public TextAsset englishCountries;
    public TextAsset arabicCountries;

    [Header("Genders")]
    public string[] englishGenders;
    public string[] arabicGenders;

    [Header("Database Settings")]
    public string databaseURL;
    public string configFilesFolder;

    /// <summary>
    /// Lets the mobile-only buttons appear on builds other than iOS and Android.
    /// </summary>
    public bool AllowMobileButtonsOnPC = false;

    public bool TestChatInSinglePlayer = false;

    public bool ShowFpsCounter = false;
    public float FpsTextSize = 32;
    public FpsCounterPosition CounterPosition;

    /// <summary>
    /// Adds the PC prompts prefab on iOS and Android builds as well.
    /// </summary>
    public bool ShowPcPromptsOnMobile = false;

    [Header("Help Panel Settings")]
    public bool showHelpPanel = false;
    public string helpPanelBodyTextTerm;

    [Header("Default User Photo")]
    public Sprite defaultUserPhoto;

    /// <summary>
    /// Returns a Type, which is the form CamManager.Switch accepts.
    /// </summary>
    public System.Type GetStartingCameraMode()
    {
        switch (DefaultCam)
        {
            case StartingCamMode.ThirdPerson:
                return typeof(ShooterGameCamera);
            case StartingCamMode.FirstPerson:
                return typeof(FirstPersonMouseLook);
            case StartingCamMode.Drone:
                return typeof(DroneCam);
        }
        // Reached for any DefaultCam value not matched above, such as an integer cast to the enum
        // that is out of range.
        return typeof(ShooterGameCamera);
    }
}
