/*
 * Sets three interaction flags from Rewired input while the Character or Drone scheme is allowed,
 * and clears all three when shut off.
 */
using ButtonNames = RewiredConsts.Action;

public class InteractablesController : VirtualController
{
    public bool FirstInteractPressed;
    public bool SecondInteractPressed;
    public bool ThirdInteractPressed;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
        AllowedSchemes.Add(ControllerScheme.Drone);
    }

    internal override void ReadInput()
    {
        FirstInteractPressed = input.GetButtonDown(ButtonNames.FirstInteract);
        // The second interaction fires on release through GetButtonUp, while the first and third
        // fire on press.
        SecondInteractPressed = input.GetButtonUp(ButtonNames.SecondInteract);
        ThirdInteractPressed = input.GetButtonDown(ButtonNames.ThirdInteract);
    }

    internal override void ShutOffController()
    {
        FirstInteractPressed = false;
        SecondInteractPressed = false;
        ThirdInteractPressed = false;
    }
}
