/// <summary>
/// Reads the horizontal and vertical mouse-look axes into public fields under the Character scheme.
/// It zeroes them on shut-off, so code polling them then sees no look input.
/// </summary>
public class OnFootCamController : VirtualController
{

    public float CamHorizontalAxis;
    public float CamVerticalAxis;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
    }


    internal override void ReadInput()
    {
        CamHorizontalAxis = input.GetAxis(RewiredConsts.Action.Horizontal_Mouse);
        CamVerticalAxis = input.GetAxis(RewiredConsts.Action.Vertical_Mouse);
    }

    internal override void ShutOffController()
    {
        CamHorizontalAxis = 0;
        CamVerticalAxis = 0;
    }
}
