using UnityEngine;
using System.Collections.Generic;

public class BuildSlotsHandler : SlotsHandler
{
    List<UiSlot> allSlots = new List<UiSlot>();

    /// <summary>
    /// One slot per entity of each buildable category; free users get premium entities locked.
    /// </summary>
    public override void Initialize()
    {
        BuildableCategory[] categories = GameManager.BuildingSettings.BuildableCategories;
        for (int i = 0; i < categories.Length; i++)
        {
            List<UiSlot> _slots = new List<UiSlot>();

            for (int j = 0; j < categories[i].PlacableEntities.Length; j++)
            {
                UiSlot button = Instantiate(_slotPrefab, transform);
                (button as BuildSlot).SetEntityName(categories[i].PlacableEntities[j].entityName);
                if (categories[i].PlacableEntities[j].isPremiumContent && GameManager.UserType == DatabaseManager.USER_TYPE.FREEUSER)
                {
                    button.SetLocked(true);
                }
                button.Initialize();
                _slots.Add(button);
                allSlots.Add(button);
            }

            _slotLists.Add(new SlotList(categories[i].Index, _slots));
        }
    }

    /// <summary>
    /// Rebuilds the slots after the user type changes, clearing both lists first.
    /// </summary>
    public void ReInitialize()
    {
        for (int i = 0; i < allSlots.Count; i++)
        {
            Destroy(allSlots[i].gameObject);
        }
        allSlots.Clear();
        _slotLists.Clear();
        Initialize();
    }
}
