/*
 * Builds the navigation panel from the serialized NavScreen list. Showing a screen creates one
 * button per entry; switching screens destroys those buttons and remembers the previous screen for
 * Back. Presses are routed here and switch the screen, switch the scene, or teleport through
 * NavigationManager. A teleport is immediate only when the current screen's sceneName equals the
 * active scene; otherwise that scene loads first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NavigationPanel : UiPanel {
    public static NavigationPanel Instance;
    public bool UseLocalization = false;

    [SerializeField]
    GameObject buttonPrefab;
    [SerializeField]
    Transform buttonsArea;
    [SerializeField]
    List<NavScreen> panels = new List<NavScreen>();
    [SerializeField]
    bool closePanelAfterTeleport = true;


    string currentScreen;
    string currentScene;
    string lastScreen;
    List<GameObject> buttonsOnScreen = new List<GameObject>();

    void Start () {
        // The active scene name is captured once and later compared with the screens' sceneName;
        // the first listed screen is shown initially.
        currentScene = SceneManager.GetActiveScene().name;
        if (panels.Count != 0)
        {
            LoadScreen(panels[0].screenName);
        }

    }
    public override void Initialize() {
        // ButtonPressed and the buttons' localization check reach the panel through Instance, so
        // Initialize must have run first.
        Instance = this;
    }

    public void ButtonPressed(NavPanelButtonProperties props) {

        if (props.Action == NavPanelButtonProperties.Actions.SwitchPanel)
        {
            SwitchScreen(props.PanelToSwitchTo);
        }
        else if (props.Action == NavPanelButtonProperties.Actions.SwitchScene)
        {
            NavigationManager.Instance.SwitchScene(props.SceneToLoad);
        }
        else if(props.Action == NavPanelButtonProperties.Actions.Teleport)
        {
            // Example: on a screen whose sceneName is Lobby while Lobby is active, the player
            // moves at once; from any other scene, Lobby loads and the teleport follows.
            if(currentScene == GetSceneWithinCurrentScreen()) {
                NavigationManager.Instance.Teleport(props.TeleportHotspotName);
                if ( closePanelAfterTeleport)
                {
                    Close();
                }
            } else
            {
                NavigationManager.Instance.SwitchSceneThenTeleport(GetSceneWithinCurrentScreen(), props.TeleportHotspotName);
            }
        }

    }

    private void SwitchScreen(string screenName) {
        if (currentScreen == screenName)
        {
            return;
        }
        // we want to delete the current screen
        DeleteCurrentScreen();
        LoadScreen(screenName);
    }

    private void DeleteCurrentScreen() {

        // Only one step is remembered, so pressing Back repeatedly toggles between two screens
        // instead of walking further back.
        lastScreen = currentScreen;

        foreach (var btn in buttonsOnScreen)
        {
            Destroy(btn);
        }
        buttonsOnScreen = new List<GameObject>();
    }

    private void LoadScreen(string screenName) {
        currentScreen = screenName;
        NavScreen newScreen = GetScreen(screenName);
        foreach (var buttonProperties in newScreen.buttons)
        {
            var newButtonObject = GameObject.Instantiate(buttonPrefab);
            newButtonObject.GetComponent<NavPanelButton>().SetNavProperties(buttonProperties);
            // Passing false keeps the prefab's local layout under the buttons area.
            newButtonObject.transform.SetParent(buttonsArea, false);
            buttonsOnScreen.Add(newButtonObject);
        }
        firstSelectedUiElement = buttonsOnScreen[0].GetComponent<Button>();
    }

    public void BackButtonPressed() {
        if(lastScreen != currentScreen && !StringUtilities.IsNullOrEmpty(lastScreen)) {
            SwitchScreen(lastScreen);
        }
    }

    private NavScreen GetScreen(string name) {
        foreach (var screen in panels)
        {
            if(screen.screenName == name)
            {
                return screen;
            }
        }
        return null;
    }

    private string GetSceneWithinCurrentScreen() {
        return GetScreen(currentScreen).sceneName;
    }
	

    
}
