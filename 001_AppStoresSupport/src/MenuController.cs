/*
 * Under the InGameMenu scheme, a pause press calls the UI manager's back action, gated by
 * InputManager's shared ButtonCooldown flag.
 */
using UnityEngine;

public class MenuController : VirtualController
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
                // The flag is set before BackPressed, so other controllers that check it skip this
                // press.
                InputManager.Instance.ButtonCooldown = true;
                UIManager.Instance.BackPressed();
            }
        }
    }


    internal override void ShutOffController()
    {

    }
}
