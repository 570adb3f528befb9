/// <summary>
/// Reads drone movement, rise and camera axes plus a run flag from the shared InputTransmitter into
/// public fields whenever ReadInput runs. It is allowed only under the Drone scheme.
/// </summary>
public class DroneController : VirtualController
{
    public float ForwardMove;

    public float StrafeMove;

    public float RiseMove;

    public float CamVerticalAxis;

    public float CamHorizontalAxis;

    public bool Run;

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Drone);
    }


    internal override void ReadInput()
    {
        SetAxis();
        SetBools();
    }

    private void SetAxis()
    {
        ForwardMove = input.GetAxis(RewiredConsts.Action.Move_Vertical);
        StrafeMove = input.GetAxis(RewiredConsts.Action.Move_Horizontal);


        RiseMove = input.GetAxis(RewiredConsts.Action.DroneRise);

        CamVerticalAxis = input.GetAxis(RewiredConsts.Action.Vertical_Mouse);

        CamHorizontalAxis = input.GetAxis(RewiredConsts.Action.Horizontal_Mouse);
    }

    private void SetBools()
    {
        Run = input.GetButton(RewiredConsts.Action.DroneRun);
    }

    /// <summary>
    /// Zeroes every axis and clears Run, so code polling these fields after shut-off sees neutral
    /// input instead of the last values read.
    /// </summary>
    internal override void ShutOffController()
    {
        ForwardMove = 0;
        StrafeMove = 0;

        RiseMove = 0;

        CamVerticalAxis = 0;
        CamHorizontalAxis = 0;

        Run = false;
    }
}
