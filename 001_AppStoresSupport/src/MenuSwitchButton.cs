/*
 * Turns a UI button into a toggle for one panel: each click closes the panel when its object is
 * active and opens it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSwitchButton : MonoBehaviour
{
    public UI_Panels panel;

    private void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => 
        {
            ShowOrHidePanel();
        });
    }

    void ShowOrHidePanel()
    {
        var ui = UIManager.Instance;
        if(ui.GetPanel(panel).gameObject.activeSelf)
            ui.ClosePanel(panel);
        else
            ui.OpenPanel(panel);
    }
}
