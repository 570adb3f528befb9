using UnityEngine;

/// <summary>
/// Third-person camera mode: orbits the player with the look axes, at the offset of the current
/// preset, lower when crouching and further back while running.
/// </summary>
public class ShooterGameCamera : CamMode
{
    OnFootCamController input;
    Transform thisCamera;
    Transform target;
    float yaw;
    float pitch;
    Vector3 currentOffset;
    Vector3 offsetVelocity;

    public ThirdPersonProperties thirdPersonProperties = new ThirdPersonProperties();
    /// <summary>
    /// Height above the player's feet that the camera orbits and looks at.
    /// </summary>
    public float pivotHeight = 1.6f;
    public float MinimumY = -40f;
    public float MaximumY = 70f;

    public override void InitializeMode()
    {
        input = GetComponent<OnFootCamController>();
    }

    /// <summary>
    /// Detaches the camera from the first-person eye point and starts behind the player.
    /// </summary>
    public override void Enable()
    {
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.Character);
        thisCamera = transform;
        thisCamera.SetParent(null);
        target = PlayerManager.Instance.transform;
        yaw = target.eulerAngles.y;
        pitch = 0;
        currentOffset = GetDesiredOffset();
    }

    public override void Disable()
    {
    }

    public override void UpdateMode()
    {
        // Runs from the first frame, before the player spawns and Enable sets the target.
        if (target == null) return;
        // The look axes turn by sensitivity degrees per frame, as in the other camera modes.
        yaw += input.CamHorizontalAxis * thirdPersonProperties.thirdPersonXSensitivity;
        pitch -= input.CamVerticalAxis * thirdPersonProperties.thirdPersonYSensitivity;
        pitch = Mathf.Clamp(pitch, MinimumY, MaximumY);

        currentOffset = Vector3.SmoothDamp(currentOffset, GetDesiredOffset(), ref offsetVelocity, thirdPersonProperties.switchingCameraSpeed);
        Quaternion orbit = Quaternion.Euler(pitch, yaw, 0);
        Vector3 pivot = target.position + Vector3.up * pivotHeight;
        thisCamera.position = pivot + orbit * currentOffset;
        thisCamera.rotation = orbit;
    }

    public override void FixedUpdateMode()
    {
    }

    /// <summary>
    /// The current preset's offset, or the default running offset when there is no preset.
    /// </summary>
    Vector3 GetDesiredOffset()
    {
        ThirdPersonProperties p = thirdPersonProperties;
        bool hasPreset = p.thirdPersonCameraPresets != null && p.currentCameraNumber < p.thirdPersonCameraPresets.Length;
        Vector3 offset = hasPreset ? p.thirdPersonCameraPresets[p.currentCameraNumber].Offset : p.defaultRunningOffset;
        if (PlayerManager.Instance.crouch)
        {
            offset.y -= hasPreset ? p.thirdPersonCameraPresets[p.currentCameraNumber].crouchOffset : p.defaultcrouchOffset;
        }
        else if (PlayerManager.Instance.running && p.zoomOutWhileRunningEnabled && hasPreset)
        {
            offset += p.thirdPersonCameraPresets[p.currentCameraNumber].runningOffset;
        }
        return offset;
    }
}
