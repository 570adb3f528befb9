/*
 * Reads Rewired input for the inspection panel while the InspectionPanel scheme is allowed,
 * storing mouse axes, raw button axes and button states in public fields for panels to poll. Next,
 * back and close are press-frame flags from GetButtonDown, while Grab stays true for as long as
 * the button is held.
 */
using ButtonNames = RewiredConsts.Action;

public class InspectionPanelController : VirtualController
{
    public bool Grab;
    public bool ClosePressed;
    public bool NextPressed;
    public bool BackPressed;
    public float MouseHorizontal;
    public float MouseVertical;
    public float HorizontalButtonAxis;
    public float VerticalButtonAxis;

    internal override void ReadInput()
    {
        ReadAxis();
        ReadButtons();
    }

    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.InspectionPanel);
    }

	internal override void ShutOffController()
	{
		// Only Grab and the mouse axes are cleared here; the other fields keep their last values
		// until ReadInput runs again.
		Grab = false;
		MouseHorizontal = 0;
		MouseVertical = 0;
	}

	private void ReadAxis()
    {
        MouseHorizontal = input.GetAxis(ButtonNames.MouseHorizontal);
        MouseVertical = input.GetAxis(ButtonNames.MouseVertical);
        HorizontalButtonAxis = input.GetAxisRaw(ButtonNames.HorizontalButtons);
        VerticalButtonAxis = input.GetAxisRaw(ButtonNames.VerticalButtons);

    }
    void ReadButtons()
    {
        Grab = input.GetButton(ButtonNames.Grab);
        ClosePressed = input.GetButtonDown(ButtonNames.Cancel);
        NextPressed = input.GetButtonDown(ButtonNames.NextPageButton);
        BackPressed = input.GetButtonDown(ButtonNames.BackPageButton);
    }
}
