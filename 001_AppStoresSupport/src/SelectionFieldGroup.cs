/*
 * Builds a picker for a SelectionField: one button per icon, each calling Select with its icon's
 * index, which stores the index and calls ValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button per icon of the field; pressing one selects its index.
/// </summary>
public class SelectionFieldGroup : EntityFieldGroup
{
    [SerializeField] private Button _selectionButtonPrefab;
    [SerializeField] private Transform _selectionsRoot;

    public void Initialize(SelectionField field)
    {
        base.Initialize(field);
        for (int i = 0; i < field.Icons.Count; i++)
        {
            // A per-iteration copy: capturing i itself would make every button select Icons.Count,
            // the loop's final value.
            int index = i;
            Button button = Instantiate(_selectionButtonPrefab, _selectionsRoot);
            button.GetComponent<Image>().sprite = field.Icons[i];
            button.onClick.AddListener(() => Select(index));
        }
    }

    public void Select(int index)
    {
        (_field as SelectionField).Select(index);
        ValueChanged();
    }
}
