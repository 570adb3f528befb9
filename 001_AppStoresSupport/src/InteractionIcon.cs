/*
 * A serializable pairing of an icon name with its sprite, searched by ProjectArtwork.
 */
using UnityEngine;

[System.Serializable]
public class InteractionIcon
{
    public InteractionIconName interactionIconName;
    public Sprite sprite;
}
