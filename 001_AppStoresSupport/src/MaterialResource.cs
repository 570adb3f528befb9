/*
 * Asset-menu data asset describing one material: numeric ID, icon sprite, resource path, path ID
 * and premium flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MaterialResource", menuName = "MaterialResource", order = 1)]
public class MaterialResource : ScriptableObject
{
    public int materialID;
    public Sprite icon;
    public string materialPath;
    public string materialPathID;

    public bool isPremiumContent;

}
