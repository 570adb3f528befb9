/*
 * Per-player selection input. Submit and cancel are read on release for the player index in
 * Controller. A horizontal raw axis at exactly ±1 becomes a one-frame Right or Left flag, repeated
 * at most about every 0.2 seconds while held.
 */
using UnityEngine;

public class PlayersSelectionController : VirtualController
{
    public bool Right;
    public bool Left;

    public bool SubmitPressed;
    public bool CancelPressed;

    private float AxisCoolDown;

    private const float RequiredCoolDown = 0.2f;

    /// <summary>
    /// Adds no schemes, so unless other code fills AllowedSchemes, IsActive returns false for this
    /// controller.
    /// </summary>
    internal override void SetAllowedSchemes()
    {
    }

    internal override void ReadInput()
    {
        ReadButtons();
        // Time builds up before the axis check. At 60 fps, about 13 frames (13 × 0.0167 ≈ 0.217 s)
        // pass after a step before another can register.
        AxisCoolDown += Time.deltaTime;
        ReadAxisAsButtons();
    }
    private void ReadButtons()
    {
        SubmitPressed = input.GetButtonUp(RewiredConsts.Action.UI_Submit, (int)Controller);
        CancelPressed = input.GetButtonUp(RewiredConsts.Action.UI_Cancel, (int)Controller);
    }

    private void ReadAxisAsButtons()
    {
        if(AxisCoolDown > RequiredCoolDown)
        {
            ReadAxis();

        }
        else
        {
            SetAxisToUnpressed();
        }

    }

    private void ReadAxis()
    {
        SetAxisToUnpressed();
        // Only an exact ±1 counts, so a partly tilted stick gives no step. The cooldown resets
        // only when a direction registers.
        if (input.GetAxisRaw(RewiredConsts.Action.Move_Horizontal, (int)Controller) == 1)
        {
            Right = true;
            AxisCoolDown = 0;
        }
        else if (input.GetAxisRaw(RewiredConsts.Action.Move_Horizontal, (int)Controller) == -1)
        {
            Left = true;
            AxisCoolDown = 0;
        }
    }


    private void SetAxisToUnpressed()
    {
        Right = false;
        Left = false;
    }

    internal override void ShutOffController()
    {
        Right = false;
        Left = false;
        SubmitPressed = false;
        CancelPressed = false;
    }
}
