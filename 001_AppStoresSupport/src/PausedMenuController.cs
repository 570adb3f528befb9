/*
 * Handles pause the same way as the menu controller: under InGameMenu, a pause press that
 * ButtonCooldown doesn't block sets that flag and calls the UI manager's back action.
 */
using UnityEngine;

public class PausedMenuController : VirtualController
{
    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.InGameMenu);
    }



    internal override void ReadInput()
    {

        if (input.GetButtonDown(RewiredConsts.Action.UI_InGamePause))
        {
            if (!InputManager.Instance.ButtonCooldown)
            {
                InputManager.Instance.ButtonCooldown = true;
                UIManager.Instance.BackPressed();
            }
        }
    }


    internal override void ShutOffController()
    {
    }
}
