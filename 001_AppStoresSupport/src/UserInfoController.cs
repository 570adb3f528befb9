using Rewired;
using UnityEngine;

/// <summary>
/// Looks for a key to manually toggle the invisible hints
/// </summary>
public class UserInfoController : VirtualController {

    public bool InfoTogglePressed { get; set; }

    /// <summary>
    /// Lists the schemes this controller is active in: Character and Drone.
    /// </summary>
    internal override void SetAllowedSchemes() {
        AllowedSchemes.Add(ControllerScheme.Character);
        AllowedSchemes.Add(ControllerScheme.Drone);
    }

    internal override void ReadInput() {
        // True only on the frame the button goes down, so holding it toggles once.
        InfoTogglePressed = input.GetButtonDown(RewiredConsts.Action.ToggleInfoView);         
    }

    internal override void ShutOffController() {
        // Cleared so a press read before shutdown does not keep toggling the hints.
        InfoTogglePressed = false;
    }    
}
