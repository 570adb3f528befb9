using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button showing one category's icon and name; pressing it selects the category in its handler.
/// </summary>
public class CategoryButton : FButton
{
    [SerializeField] private Image _iconImage;
    [SerializeField] private Localize _nameLocalize;

    private int _category;
    private CategoriesHandler _handler;

    public void SetSprite(Sprite sprite)
    {
        _iconImage.sprite = sprite;
    }

    /// <summary>
    /// The name is a localization term.
    /// </summary>
    public void SetName(string categoryName)
    {
        _nameLocalize.SetTerm(categoryName);
    }

    public void SetCategory(int category)
    {
        _category = category;
    }

    public void Initialize(CategoriesHandler handler)
    {
        _handler = handler;
    }

    public override void HandleSubmit()
    {
        base.HandleSubmit();
        _handler.SelectCategory(_category);
    }
}
