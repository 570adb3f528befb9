/*
 * After the base setup, adds one category button per material library, showing that library's icon
 * and name.
 */
using UnityEngine;

public class MaterialCategoriesHandler : CategoriesHandler
{
    public override void Initialize()
    {
        base.Initialize();
        int count = GameManager.BuildingSettings.MaterialLibraries.Length;
        for (int i = 0; i < count; i++)
        {
            CategoryButton button = Instantiate(_categoryButtonPrefab, transform);
            button.SetSprite(GameManager.BuildingSettings.MaterialLibraries[i].icon);
            button.SetName(GameManager.BuildingSettings.MaterialLibraries[i].libraryName);
            // The category is the library's Index, the same key MaterialSlotsHandler gives each
            // SlotList, so a button selects its own library's slots.
            button.SetCategory(GameManager.BuildingSettings.MaterialLibraries[i].Index);
            button.Initialize(this);
            categoryButtons.Add(button);
        }
    }
}
