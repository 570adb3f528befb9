/*
 * An asset listing the selectable scenes, plus the game scene, project name prefix, unlock method
 * and whether scene selection is on.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectScenes", menuName = "New Setting File/ProjectScenes", order = 1)]
public class ProjectScenes : ScriptableObject
{
    //Add new scenes at the end only
    public SceneData[] scenes;
    public Object GameSceneAsset;
    public string GameScene = string.Empty;
    public string ProjectNamePrefix = "vGallery_";
    public UnlockMethods UnlockMethod;
    public bool enableSceneSelection = true;
}
