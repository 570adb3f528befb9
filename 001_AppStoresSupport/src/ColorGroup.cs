/*
 * A serializable named list of colours, looked up by name in ProjectArtwork.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorGroup
{
    public ColorGroupName groupName;
    public List<Color> colors;
}
