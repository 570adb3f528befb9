/*
 * Creates one slot per material element of every library and groups each library's slots into a
 * SlotList keyed by the library's Index. allSlots keeps all the slots in one list so ReInitialize
 * can destroy and rebuild them.
 */
using UnityEngine;
using System.Collections.Generic;
public class MaterialSlotsHandler : SlotsHandler
{
    List<UiSlot> allSlots = new List<UiSlot>();

    public override void Initialize()
    {
        int count = GameManager.BuildingSettings.MaterialLibraries.Length;
        for (int i = 0; i < count; i++) {
            List<UiSlot> _slots = new List<UiSlot>();

            for (int j = 0; j < GameManager.BuildingSettings.MaterialLibraries[i].materialElements.Length; j++)
            {
                 UiSlot button = Instantiate(_slotPrefab, transform);
                 (button as MaterialSlot).SetMaterialId(GameManager.BuildingSettings.MaterialLibraries[i].materialElements[j].materialID);
                 // Premium elements are locked only for free users, and the lock is set before
                 // Initialize.
                 if(GameManager.BuildingSettings.MaterialLibraries[i].materialElements[j].isPremiumContent && GameManager.UserType == DatabaseManager.USER_TYPE.FREEUSER)
                 {
                     button.SetLocked(true);
                 } 
                 button.Initialize();
                 _slots.Add(button);
                 allSlots.Add(button);
            }
        
            _slotLists.Add(new SlotList(GameManager.BuildingSettings.MaterialLibraries[i].Index, _slots));
        }
    }

    /// <summary>
    /// Rebuilding reapplies the premium lock from the current GameManager.UserType.
    /// </summary>
    public void  ReInitialize() 
    {
      for(int i=0; i<allSlots.Count; i++) {
          Destroy(allSlots[i].gameObject);

      }
       allSlots.Clear();
       _slotLists.Clear();
      Initialize();
    }
}
