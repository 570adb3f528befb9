/*
 * Builds a colour picker for an EntityColorField: Initialize shows the current colour and adds one
 * tinted button per colour of the field's group, and a press goes through SelectColor, which
 * stores the colour, updates the preview and calls ValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button per colour of the field's colour group; the preview image shows the chosen colour.
/// </summary>
public class EntityColorFieldGroup : EntityFieldGroup
{
    [SerializeField] private Button _colorButtonPrefab;
    [SerializeField] private Transform _colorsRoot;
    [SerializeField] private Image _selectedColorImage;

    public void Initialize(EntityColorField field)
    {
        base.Initialize(field);
        _selectedColorImage.color = field.FieldColor;
        ColorGroup group = GameManager.ProjectSettings.projectArtwork.GetColorGroup(field.ColorGroup);
        for (int i = 0; i < group.colors.Count; i++)
        {
            // Declared inside the loop, so each button's listener keeps its own colour rather than
            // the last one.
            Color color = group.colors[i];
            Button button = Instantiate(_colorButtonPrefab, _colorsRoot);
            button.GetComponent<Image>().color = color;
            button.onClick.AddListener(() => SelectColor(color));
        }
    }

    public void SelectColor(Color color)
    {
        (_field as EntityColorField).SetColor(color);
        _selectedColorImage.color = color;
        ValueChanged();
    }
}
