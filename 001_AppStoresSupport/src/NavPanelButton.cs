/*
 * UI button for the navigation panel. SetNavProperties fills in the text and cover sprite and
 * stores the properties, and a click forwards those stored properties to
 * NavigationPanel.ButtonPressed.
 */
using UnityEngine;
using UnityEngine.UI;



public class NavPanelButton : MonoBehaviour
{

    [SerializeField]
    protected Text buttonText;
    Button button;
    NavPanelButtonProperties navProperties;

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(() => ButtonClicked());
    }

    public virtual void SetNavProperties(NavPanelButtonProperties props)
    {
        buttonText.text = props.Title;
        GetComponent<Image>().sprite = props.cover;
        navProperties = props;
    }

    private void ButtonClicked()
    {
        NavigationPanel.Instance.ButtonPressed(navProperties);
    }
}
