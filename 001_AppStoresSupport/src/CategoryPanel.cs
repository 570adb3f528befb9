using UnityEngine;

/// <summary>
/// Catalogue panel (building or materials): category buttons on one side switch the slots shown on
/// the other. Until a category is chosen every slot is shown.
/// </summary>
public class CategoryPanel : UiPanel
{
    [SerializeField] private CategoriesHandler _categoriesHandler;
    [SerializeField] private SlotsHandler _slotHandler;

    private bool _categorySelected;
    private int _selectedCategory;

    public SlotsHandler SlotHandler => _slotHandler;

    public override void Initialize()
    {
        _categoriesHandler.Initialize();
        _slotHandler.Initialize();
        _categoriesHandler.CategorySelected += SelectCategory;
    }

    /// <summary>
    /// Shows the slots again on every open, so slots rebuilt while closed are shown right.
    /// </summary>
    public override void AfterOpen()
    {
        if (_categorySelected)
        {
            _slotHandler.SwitchCategory(_selectedCategory);
        }
        else
        {
            _slotHandler.ShowAllCategories();
        }
    }

    private void SelectCategory(int category)
    {
        _categorySelected = true;
        _selectedCategory = category;
        _slotHandler.SwitchCategory(category);
    }
}
