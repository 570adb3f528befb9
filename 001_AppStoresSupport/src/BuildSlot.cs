using UnityEngine;

/// <summary>
/// Catalogue slot of one buildable entity; choosing it closes the panel and starts placing a copy.
/// </summary>
public class BuildSlot : UiSlot
{
    protected string _entityName;

    public void SetEntityName(string entityName)
    {
        _entityName = entityName;
    }

    /// <summary>
    /// The icon is the entity prefab's, so SetEntityName must run before Initialize.
    /// </summary>
    protected override Sprite GetSprite()
    {
        return GameManager.BuildingSettings.GetEntity(_entityName).Icon;
    }

    public override void HandleSubmit()
    {
        base.HandleSubmit();

        // The base call already opened the subscribe dialog for a locked slot.
        if (isLocked) { return; }

        UIManager.Instance.GetPanel(UI_Panels.BuildingPanel).Close();
        PlayerManager.EntityPlacementHelper.PlaceEntity(GameManager.BuildingSettings.GetEntity(_entityName), false);
    }
}
