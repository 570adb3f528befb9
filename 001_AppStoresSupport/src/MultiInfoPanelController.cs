/*
 * Reads next, back and close presses for the MultiInfoPanel scheme; close uses the generic UI
 * cancel action.
 */
using RewiredConsts;

public class MultiInfoPanelController : VirtualController
{
    public bool NextPressed;
    public bool BackPressed;
    public bool ClosePressed;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.MultiInfoPanel);
    }


    internal override void ReadInput()
    {
        NextPressed = input.GetButtonDown(Action.UI_MultiInfo_Next);
        BackPressed = input.GetButtonDown(Action.UI_MultiInfo_Back);
        ClosePressed = input.GetButtonDown(Action.UI_Cancel);
    }


    /// <summary>
    /// Clears all three flags so code polling them after shut-off sees no leftover press.
    /// </summary>
    internal override void ShutOffController()
    {
        NextPressed = false;
        BackPressed = false;
        ClosePressed = false;
    }
}
