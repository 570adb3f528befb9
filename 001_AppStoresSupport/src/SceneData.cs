/*
 * A serializable entry for one scene: its English and Arabic names, visibility, purchase product,
 * icon, and either a single scene object or a set of variations.
 */
using UnityEngine;

[System.Serializable]
public class SceneData
{
    public string sceneName = string.Empty;
    public string sceneNameArabic = string.Empty;
    public bool showScene = true;

    public bool isPlus;
    public string productID;
    public Sprite sceneIcon;

    public bool hasVariations;
    public Object SingleScene;

    public SceneVariation[] sceneVariations;
}
