/*
 * Keeps a localized label on the term for the current input type: keyboard or mouse selects the
 * keyboard term, and any other control module selects the controller term.
 */
using UnityEngine;

public class ControllerDependantText : MonoBehaviour
{

  public I2.Loc.Localize text;
    public string controllerTerm;
    public string keyboardTerm;

    public void Awake()
    {
        // Falls back to a Localize component on the same GameObject when none is assigned.
        if (text == null)
        {
            text = GetComponent<I2.Loc.Localize>();
        }
        // Listens from Awake until OnDestroy. The term follows the current controller from the
        // start and each ControllerChanged.
        EventManager.StartListening(Events.ControllerChanged, ControllerChange);
        ControllerChange();
    }

    public void OnDestroy()
    {
        EventManager.StopListening(Events.ControllerChanged, ControllerChange);
    }

    void ControllerChange()
    {
        if(InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Keyboard
            || InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Mouse)
        {
            text.SetTerm(keyboardTerm);
        }else
        {
            text.SetTerm(controllerTerm);
        }
    }
}
