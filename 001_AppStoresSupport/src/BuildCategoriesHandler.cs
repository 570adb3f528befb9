/*
 * Fills the build menu with category buttons: after the base setup, one button is instantiated
 * under this object for each buildable category in the building settings and given that category's
 * icon, name and Index.
 */
using UnityEngine;

public class BuildCategoriesHandler : CategoriesHandler
{
    /// <summary>
    /// One button per buildable category, identified by the category's Index.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        BuildableCategory[] categories = GameManager.BuildingSettings.BuildableCategories;
        for (int i = 0; i < categories.Length; i++)
        {
            CategoryButton button = Instantiate(_categoryButtonPrefab, transform);
            button.SetSprite(categories[i].icon);
            button.SetName(categories[i].name);
            button.SetCategory(categories[i].Index);
            button.Initialize(this);
            categoryButtons.Add(button);
        }
    }
}
