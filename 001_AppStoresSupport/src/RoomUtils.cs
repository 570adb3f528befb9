using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Returns the correct scene name from the theme and size buttons.
/// 
/// A scene with variations is named Prefix_Theme_Version; one without is named by its
/// scene name alone.
/// </summary>
public class RoomUtils {

    /// <summary>
    /// Helper method that builds the scene name from the project prefix, the scene name
    /// and the scene variation name
    /// </summary>
    /// <param name="theme"></param>
    /// <param name="size"></param>
    /// <returns>Project name + House theme + House version, or the scene name where it has no variations</returns>
    public static string GetSceneName(string theme, string size) {
        // Both strings must be decimal indices: int.Parse throws on anything else, and an
        // out-of-range index throws on lookup.
        int themeInt = int.Parse(theme);
        int sizeInt = int.Parse(size);

        string sceneName = GameManager.ProjectSettings.projectScenes.scenes[themeInt].sceneName;
        if (!GameManager.ProjectSettings.projectScenes.scenes[themeInt].hasVariations) return sceneName;
        string varName = GameManager.ProjectSettings.projectScenes.scenes[themeInt].sceneVariations[sizeInt].variationName;

        // The theme index picks the scene and the size index picks its variation; prefix "P",
        // scene "Loft" and variation "Small" give "P_Loft_Small".
        return GameManager.ProjectSettings.projectScenes.ProjectNamePrefix + "_" + sceneName + "_" + varName;
    }
}
