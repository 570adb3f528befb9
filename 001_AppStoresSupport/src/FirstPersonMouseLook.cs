using UnityEngine;
using System;
using UnityEngine.Networking;

/// <summary>
/// Camera mode for mouse look: pitch comes from vertical input, local offsets follow crouch and
/// running, and head bob is optional.
/// </summary>
public class FirstPersonMouseLook : CamMode
{
    OnFootCamController input;
    Transform thisCamera;
    float camXRotation;
    float camYRotation;

    public float YSensitivity = 7;
    /// <summary>
    /// These limits bound the pitch in degrees. The angle is negated when applied, so positive
    /// values look up.
    /// </summary>
    public float MinimumY = -89f;
    public float MaximumY = 70F;
    public float desiredYOffest;
    public float desiredZOffest = 0.4f;

    public float desiredCrouchYOffest = -0.9f;
    public float desiredCrouchZOffest = 0.5f;

    public float desiredRunningZOffest = 0.7f;

    public float lerpSpeed = 1.5f;

    public bool headBobEnabled = true;

    public CurveControlledBob motionBob = new CurveControlledBob();
    public float StrideInterval = 3;

    [Range(0f, 1f)] public float strideLength = 0.32f; //the amount of head bob

    public float mag = 1.5f;

    private Vector3 desiredPosition;
    private Quaternion desiredRotation;

    private Vector3 newCameraPosition;
    private Vector3 smoothVelocity;

    /// <summary>
    /// Gap between the current and desired local positions, divided by lerpSpeed to give the
    /// SmoothDamp smooth time, e.g. 0.3 / 1.5 = 0.2 s.
    /// </summary>
    private float distance;

    /// <summary>
    /// Rebuilt from zero on every call, so x always stays 0.
    /// </summary>
    void HandleDesiredPosition()
    {
        //we will set the desired position within this function

        desiredPosition = Vector3.zero;

        if (PlayerManager.Instance.crouch)
        {
            desiredPosition.y = PlayerManager.Instance.FirstPersonProperties.firstPersonCrouchYOffest;
        }
        else
        {
            desiredPosition.y = PlayerManager.Instance.FirstPersonProperties.firstPersonYOffest;
        }

        // Crouch takes priority over running for depth, while height depends only on crouch.
        if (PlayerManager.Instance.crouch)
        {
            desiredPosition.z = PlayerManager.Instance.FirstPersonProperties.firstPersonCrouchZOffest;
        }
        else if (PlayerManager.Instance.running)
        {
            desiredPosition.z = PlayerManager.Instance.FirstPersonProperties.firstPersonRunningZOffest;
        }
        else
        {
            desiredPosition.z = PlayerManager.Instance.FirstPersonProperties.firstPersonZOffest;
        }
    }

	public override void InitializeMode() {
		input = GetComponent<OnFootCamController>();
	}
	
    public override void Enable()
    {
        // Switches input to the character scheme before the camera is placed.
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.Character); 
        PlayerManager.Instance.SetCameraToFirstPerson();
        thisCamera = transform;
        HandleDesiredPosition();
        // this is the second "Head reset + bob" to fix a bug where the headbob doesn't reset on scene start.
        motionBob.Setup(desiredPosition, thisCamera, StrideInterval);

    }
    public override void Disable()
    {
    }

    public override void UpdateMode()
    {
        // Pitch accumulates per call, scaled by YSensitivity and not by frame time.
        camXRotation += input.CamVerticalAxis * YSensitivity;

        // Clamping the stored angle means mouse movement past a limit is not kept.
        camXRotation = Mathf.Clamp(camXRotation, MinimumY, MaximumY);

        thisCamera.localEulerAngles = new Vector3(-camXRotation, 0f, 0f);

        HandleDesiredPosition();

        //find the  current distance between the desired position and the current position
        distance =  Vector3.Distance(desiredPosition, thisCamera.localPosition);

        // here we apply the head bob only if it is enabled.
        if (headBobEnabled)
        {

            motionBob.Setup(desiredPosition, thisCamera, StrideInterval);

            // if player is moving, apply head bob
            if (!PlayerManager.Instance.playerIsStill)
            {
                // here we apply the head bob offset
                Vector2 headBobOffset = motionBob.DoHeadBob(desiredPosition, mag * strideLength, StrideInterval);
                
                // The bob drives only x and y, and z keeps the desired depth.
                newCameraPosition = new Vector3(headBobOffset.x, headBobOffset.y, desiredPosition.z);
            }

            // if player is still, set the new camera position to the desiredPosition.
            else {
                newCameraPosition = desiredPosition;
            }

            // here we use the distance to change the speed of the interpolation, this means the closer the two points get together, the slower it gets and visa versa.
            // this fixes a bug that I was having where the camera would I glitch back and forth when the distance between the two points were really close.
            thisCamera.localPosition = Vector3.SmoothDamp(thisCamera.localPosition, newCameraPosition, ref smoothVelocity, distance / lerpSpeed);

        }

        // if not, just move the camera to the desired position.
        else
        {
            // first we check if the camera is already at the desired position
            if (thisCamera.localPosition == desiredPosition)
            {
                // Already in place, so SmoothDamp is skipped; its smooth time would be zero here.
                return;
            }
            else if (thisCamera.localPosition != desiredPosition)
            {
                // here we will use Vector3.SmoothDamp, so there will be a small delay when searching for the desired position!
                thisCamera.localPosition = Vector3.SmoothDamp(thisCamera.localPosition, desiredPosition, ref smoothVelocity, distance / lerpSpeed);
            }
        }
    }

    public override void FixedUpdateMode()
    {

    }

}
