// The main menu scene (03_MainMenu): the UIManager's canvas with the menu panels, and the
// prefabs that the menu panels instantiate.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void MakeMenuPrefabs()
    {
    }

    static void BuildMainMenu()
    {
        FrameworkLoader();
        var canvas = Make("Canvas", null, true);
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<PanelsWizard>();
        var main = Make<UiPanelMainMenu>("MainMenuPanel", canvas.transform, false);
        main.PanelType = UI_Panels.MainMenu;
        main.OpenOnStart = true;
        canvas.AddComponent<UIManager>();
    }
}
