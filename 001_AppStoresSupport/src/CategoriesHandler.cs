using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a catalogue's category buttons and reports the category that one of them selects.
/// Subclasses add one button per category after calling the base Initialize.
/// </summary>
public class CategoriesHandler : MonoBehaviour
{
    [SerializeField] protected CategoryButton _categoryButtonPrefab;
    protected List<CategoryButton> categoryButtons = new List<CategoryButton>();

    public event Action<int> CategorySelected;

    /// <summary>
    /// Removes the buttons made before, so calling it again does not duplicate them.
    /// </summary>
    public virtual void Initialize()
    {
        for (int i = 0; i < categoryButtons.Count; i++)
        {
            Destroy(categoryButtons[i].gameObject);
        }
        categoryButtons.Clear();
    }

    public void SelectCategory(int category)
    {
        if (CategorySelected != null)
        {
            CategorySelected(category);
        }
    }
}
