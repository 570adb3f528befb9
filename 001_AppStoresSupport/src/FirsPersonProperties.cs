using UnityEngine;

/// <summary>
/// Serializable so its fields are edited inline on whatever component holds one of these.
/// </summary>
[System.Serializable]
public class FirsPersonProperties
{
    public float firstPersonYOffest; // Y offset of the first person camera
    public float firstPersonYSensitivity = 24.0f;   // mouse y sensitivity for first person mode
    public float firstPersonXSensitivity = 24.0f;   // mouse x sensitivity for first person mode
    /// <summary>
    /// The two Y limits together form the allowed pitch range, so the minimum is meant to stay
    /// below the maximum.
    /// </summary>
    public float firstPersonMinimumY = -85.0f;       // minimum y euler angle
    public float firstPersonMaximumY = 70.0f;        // maximum y euler angle
    public float firstPersonZOffest = 0.4f;          // Z offset of the first person camera
    public float firstPersonCrouchYOffest = -0.9f;   // Y offset of the first person camera when crouching
    public float firstPersonCrouchZOffest = 0.5f;    // Z offset of the first person camera when crouching
    public float firstPersonRunningZOffest = 0.7f;   // Offset of the fisrt person camera when running
    public float lerpSpeed = 1.5f;                   // Lerping speed between normal, crouching and walking
    public bool headBobEnabled = true;               // Enables head bob movement of the camera
    public float horizontalHeadBobRange = 0.1f;      // Horizontal head bob range of the camera when the player is walking
    public float verticalHeadBobRange = 0.4f;        // Vertical head bob range when the player is walking
    public float verticaltoHorizontalRatio = 0.5f;   // Ratio of the vertical head bob to the horizontal head bob
    public float strideInterval = 3.0f;              // Interval of footsteps while walking
    /// <summary>
    /// Range only limits the Inspector slider; values set from code are not clamped to 0..1.
    /// </summary>
    [Range (0,1)]
    public float strideLength = 0.32f;               // Length of one footStep while walking
    public float headBobMagnitude = 1.5f;            // Intensity of the head bob
    
}
