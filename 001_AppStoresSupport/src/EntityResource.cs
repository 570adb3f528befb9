/*
 * Asset-menu data asset naming an entity, its resource path and whether it is premium.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "EntityResource", menuName = "EntityResource", order =1)]
public class EntityResource : ScriptableObject
{
    public string entityName;
    public string entityPath;
    public bool isPremiumContent;
}
