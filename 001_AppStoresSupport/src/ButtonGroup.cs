using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A menu row, such as "&lt; English &gt;", that takes the left/right and submit input while it is
/// selected: UIManager then calls SelectPrevValue/SelectNextValue, or SelectAction when
/// valueChangeType is Action, which press the row's buttons.
/// </summary>
public class ButtonGroup : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public ValueChangeType valueChangeType = ValueChangeType.Increments;
    public Button prevButton;
    public Button nextButton;
    public Button actionButton;

    public void OnSelect(BaseEventData eventData)
    {
        UIManager.selectedButtonGroup = this;
        UIManager.valueChangeType = valueChangeType;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (UIManager.selectedButtonGroup == this)
        {
            UIManager.selectedButtonGroup = null;
        }
    }

    public virtual void SelectPrevValue()
    {
        prevButton.onClick.Invoke();
    }

    public virtual void SelectNextValue()
    {
        nextButton.onClick.Invoke();
    }

    public virtual void SelectAction()
    {
        actionButton.onClick.Invoke();
    }
}
