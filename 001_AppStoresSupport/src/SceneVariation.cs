/*
 * One named, localized variant of a scene, with its scene object.
 */
using UnityEngine;

[System.Serializable]
public class SceneVariation
{
    public string variationName;
    public string variationNameArabic;
    public Object scene;
}
