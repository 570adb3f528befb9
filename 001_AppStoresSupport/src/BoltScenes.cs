using System.Collections.Generic;

/// <summary>
/// The scenes that Bolt can load. Bolt generates this list from the build settings; here it is
/// read from the project's scenes: the game scene, then each scene or each of its variations.
/// </summary>
public static class BoltScenes
{
    public static IEnumerable<string> AllScenes
    {
        get
        {
            var projectScenes = GameManager.ProjectSettings.projectScenes;
            yield return projectScenes.GameScene;
            for (int i = 0; i < projectScenes.scenes.Length; i++)
            {
                if (!projectScenes.scenes[i].hasVariations)
                {
                    yield return projectScenes.scenes[i].sceneName;
                    continue;
                }
                for (int j = 0; j < projectScenes.scenes[i].sceneVariations.Length; j++)
                {
                    yield return RoomUtils.GetSceneName(i.ToString(), j.ToString());
                }
            }
        }
    }
}
