/*
 * Serializable navigation data. Each button has a title, a cover, and an Action that decides
 * whether its panel, hotspot or scene field is read. Each NavScreen groups buttons under a name
 * and an optional scene.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class NavPanelButtonProperties  {
    public string Title;
    public Sprite cover;
    public enum Actions{
        Teleport,
        SwitchPanel,
       SwitchScene,
    }
    public Actions Action;
    public string PanelToSwitchTo;
    public string TeleportHotspotName;
    public string SceneToLoad;

}
[System.Serializable]
public class NavScreen
{
    public string screenName;
    [Tooltip("if the scene name of the Screen is the current scene, the panel will automatically show this screen")]
    public string sceneName;
    public List<NavPanelButtonProperties> buttons = new List<NavPanelButtonProperties>();
}
