/*
 * Collects character input for the Character scheme into public properties: movement axes in both
 * GetAxis and GetAxisRaw form, camera axes, and run, jump, crouch and camera-switch flags.
 * ReadInput fills the axes first, then the flags. ShutOffController resets every value to zero or
 * false.
 */
using UnityEngine;

public class OnFootController : VirtualController
{

    public float VerticalAxis { get; set; }
    public float HorizontalAxis { get; set; }

    public float VRawAxis { get; set; }
    public float HRawAxis { get; set; }

    public float CamVertical { get; set; }
    public float CamHorizontal { get; set; }

    public bool IsRunning { get; set; } = false;
    public bool JumpPressed{ get; set; } = false;
    public bool CrouchPressed { get; set; } = false;
    public bool CamSwitchPressed { get; set; } = false;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
    }


    internal override void ReadInput()
    {                
        SetAxis();
        SetBools();
    }

    private void SetAxis()
    {

        HorizontalAxis = input.GetAxis(RewiredConsts.Action.Move_Horizontal);
        VerticalAxis = input.GetAxis(RewiredConsts.Action.Move_Vertical);

        // Raw values are stored next to the GetAxis values for the same actions, so callers can
        // use either form.
        VRawAxis = input.GetAxisRaw(RewiredConsts.Action.Move_Vertical);
        HRawAxis = input.GetAxisRaw(RewiredConsts.Action.Move_Horizontal);

        CamVertical = input.GetAxis(RewiredConsts.Action.Vertical_Mouse);
        CamHorizontal = input.GetAxis(RewiredConsts.Action.Horizontal_Mouse);
    }

    private void SetBools()
    {
        // IsRunning is set from the run action first and may then be forced true below, so the
        // axis check can only turn running on, never off.
        IsRunning = input.GetButton(RewiredConsts.Action.Player_Run);
        JumpPressed = input.GetButtonDown(RewiredConsts.Action.Player_Jump);
        CrouchPressed = input.GetButtonDown(RewiredConsts.Action.Player_Crouch);
        CamSwitchPressed = input.GetButtonDown(RewiredConsts.Action.Switch_Cam);

        // Pushing either movement axis past 0.9 in magnitude forces running even without the run
        // button. For example, a stick at 0.95 forward sets IsRunning, while at 0.8 the value
        // depends only on the run action.
        if(Mathf.Abs(input.GetAxis(RewiredConsts.Action.Move_Horizontal)) > 0.9f || Mathf.Abs(input.GetAxis(RewiredConsts.Action.Move_Vertical)) > 0.9f)
        {
            IsRunning = true;
        }


    }

    /// <summary>
    /// Resets every property, so code polling this controller sees neutral movement and no presses
    /// after shut-off.
    /// </summary>
    internal override void ShutOffController()
    {
        VerticalAxis = 0;
        HorizontalAxis = 0;

        VRawAxis = 0;
        HRawAxis = 0;

        CamVertical = 0;
        CamHorizontal = 0;

        IsRunning = false;
        JumpPressed = false;
        CrouchPressed = false;
        CamSwitchPressed = false;
    }
}
