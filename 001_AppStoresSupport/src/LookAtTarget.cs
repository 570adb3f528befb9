/*
 * A temporary camera mode that turns the camera toward a point, optionally returning to the
 * previous mode afterward. LookAt records the current mode's type and then switches here. Each
 * FixedUpdateMode slerps toward the target until a step no longer changes the rotation.
 */
using System;
using UnityEngine;

public class LookAtTarget : CamMode
{
    Vector3 target;
    bool isSeeking = false;
    int speed = 5;
    Quaternion lastRotationStep;

    Vector3 forwardBeforeLooking;

    Type typeBeforeOpen;
    Type TypeBeforeOpen
    {
        get { return typeBeforeOpen; }
        // Ignores its own type, so calling LookAt again while already in this mode keeps the
        // original mode to return to.
        set { if (value != GetType()) typeBeforeOpen = value; }
    }

    //Set to true to end the Look At state when it's done.
    bool isEnding;

    /// <summary>
    /// Hidden from NextCam cycling, so it can only be entered through Switch.
    /// </summary>
    public override bool IsSwitchable => false;

    // Wait until looking is done, then close the Type
    public void LookAt(Vector3 target, bool SwitchBackToPrevModeOnSeekDone)
    {
        isEnding = SwitchBackToPrevModeOnSeekDone;
        TypeBeforeOpen = CamManager.Instance.CurrentMode.GetType();
        forwardBeforeLooking = this.transform.forward;
        this.target = target;
        isSeeking = true;
        CamManager.Instance.Switch(typeof(LookAtTarget));
    }

    public override void InitializeMode() { }

    public override void Enable() { }

    public override void Disable() { }

    public override void FixedUpdateMode()
    {
        if (!isSeeking) return;

        lastRotationStep = transform.rotation;
        var targetRotation = Quaternion.LookRotation(target - transform.position);
        // Slerps by speed * deltaTime of the remaining angle; for example, 5 * 0.02 closes 10% of
        // the gap per step, which slows down as the camera nears the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);

        // Seeking finishes only once a step leaves the rotation exactly unchanged.
        if (lastRotationStep == transform.rotation)
        {
            isSeeking = false;
            if (isEnding)
                CamManager.Instance.Switch(TypeBeforeOpen);
        }
    }
}
