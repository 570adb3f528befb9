using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes that Bolt can load, as Bolt generates them from the build settings.
/// </summary>
public static class BoltScenes
{
    public static IEnumerable<string> AllScenes
    {
        get
        {
            for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
            {
                yield return Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));
            }
        }
    }
}
