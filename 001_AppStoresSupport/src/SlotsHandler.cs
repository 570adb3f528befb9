/*
 * Keeps slots in per-category lists and shows one category at a time. SwitchCategory hides every
 * slot, then shows the first list whose CategoryIndex matches. Under controller input it selects
 * that list's first slot. It then gives the scroller the list's count with a target of 1, the
 * first row.
 */
using UnityEngine;
using System.Collections.Generic;
public class SlotList 
{
    private int _categoryIndex;
    public List<UiSlot> Slots;

    public SlotList(int categoryIndex, List<UiSlot> Slots)
    {
        _categoryIndex = categoryIndex;
        this.Slots = Slots;
    }

    public int CategoryIndex => _categoryIndex;

    public void SetCategoryIndex(int categoryIndex)
    {
        _categoryIndex = categoryIndex;
    }
}
public class SlotsHandler : MonoBehaviour
{
    [SerializeField] protected UiSlot _slotPrefab;
    [SerializeField] protected ScrollRectScroller _scroller;

    protected List<SlotList> _slotLists = new List<SlotList>();

    public virtual void Initialize() { }

    /// <summary>
    /// Passing a count makes ScrollRectScroller compute a row-based target instead of jumping.
    /// </summary>
    protected void UpdateScroller(int count)
    {

        if(_scroller != null) {
              _scroller.UpdateScroll(0, count);
        }
       
    }

    public void SwitchCategory(int categoryIndex)
    {
        DisableAllSlots();

        for (int i = 0; i < _slotLists.Count; i++)
        {
            // An index with no match leaves every slot hidden.
            if (_slotLists[i].CategoryIndex == categoryIndex)
            {
                for (int j = 0; j < _slotLists[i].Slots.Count; j++)
                {
                    _slotLists[i].Slots[j].gameObject.SetActive(true);
                }

                if(InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Controller)
                {
                    _slotLists[i].Slots[0].Select();
                }

                UpdateScroller(_slotLists[i].Slots.Count);

                return;
            }
        }
    }

    /// <summary>
    /// Shows every list at once and leaves the scroller as it is.
    /// </summary>
    public void ShowAllCategories () {
        for (int i = 0; i < _slotLists.Count; i++)
        {
            for (int j = 0; j < _slotLists[i].Slots.Count; j++)
            {
                _slotLists[i].Slots[j].gameObject.SetActive(true);
            }
        }
    }

    void DisableAllSlots()
    {
        for (int i = 0; i < _slotLists.Count; i++)
        {
            for (int j = 0; j < _slotLists[i].Slots.Count; j++)
            {
                _slotLists[i].Slots[j].gameObject.SetActive(false);
            }
        }
    }
}
