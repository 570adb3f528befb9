/*
 * A virtual controller for the character and drone schemes. It records whether the camera-switch
 * button went down each time input is read, and clears that flag when the controller is shut off.
 */
using UnityEngine;
public class CamController : VirtualController
{
    public bool CamSwitchPressed;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
        AllowedSchemes.Add(ControllerScheme.Drone);
    }

    internal override void ReadInput()
    {
        CamSwitchPressed = input.GetButtonDown(RewiredConsts.Action.Switch_Cam);
    }
    internal override void ShutOffController()
    {
        CamSwitchPressed = false;
    }

}
