/// <summary>
/// Exposes on-foot build input as public flags: open build mode, confirm placement, cancel, and
/// rotate right or left. It is allowed under the Character or Drone schemes, reads all five flags
/// each ReadInput and clears all five on shut-off.
/// </summary>
public class OnFootBuildController : VirtualController
{
    public bool OpenBuildPressed;

    public bool ConfirmBuildPressed;

    public bool Cancel;

    public bool PositiveRotate;
    public bool NegativeRotate;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
        AllowedSchemes.Add(ControllerScheme.Drone);
    }

    internal override void ReadInput()
    {
        OpenBuildPressed = input.GetButtonDown(RewiredConsts.Action.OpenBuildMode);
        ConfirmBuildPressed = input.GetButtonDown(RewiredConsts.Action.ConfirmBuildPlacement);
        Cancel = GetCancelPressed();
        // Positive rotation comes from RotateBuildRight and negative from RotateBuildLeft.
        PositiveRotate = input.GetButtonDown(RewiredConsts.Action.RotateBuildRight);
        NegativeRotate = input.GetButtonDown(RewiredConsts.Action.RotateBuildLeft);
    }

    internal override void ShutOffController()
    {
        OpenBuildPressed = false;
        ConfirmBuildPressed = false;
        Cancel = false;
        PositiveRotate = false;
        NegativeRotate = false;
    }

    /// <summary>
    /// True when either the generic UI cancel action or the build-specific cancel action is
    /// pressed, so both bindings set the same Cancel flag.
    /// </summary>
    private bool GetCancelPressed()
    {
        return input.GetButtonDown(RewiredConsts.Action.UI_Cancel) || input.GetButtonDown(RewiredConsts.Action.CancelBuildPlacement) ;
    }

}
