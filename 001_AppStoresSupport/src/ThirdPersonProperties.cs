using UnityEngine;

[System.Serializable]
public class ThirdPersonProperties
{
    public int currentCameraNumber;
    public ThirdPersonCameraPresets[] thirdPersonCameraPresets;
    public Vector3 defaultAimingOffset;                   // Default position for the camera when aiming
    public float thirdPersonYSensitivity = 11.0f;       // mouse y sensitivity for third person mode
    public float thirdPersonXSensitivity = 11.0f;       // mouse x sensitivity for third person mode
    public bool switchBetweenPresetsEnabled = true;     // Enables the transtion between third person camera positions
    public float switchingCameraSpeed = 0.75f;           // Switching speed between different camera positions
    public bool zoomOutWhileRunningEnabled = true;      // Enables camera transition while running
    public float zoomOutWhileRunningIn = 1.5f;          // The time taken to reach third person position from defaut position

    public Vector3 defaultRunningOffset = new Vector3 (0, -0.7f, -3.0f); // Default position for the offset for third person camera
    public float defaultcrouchOffset = 0.5f;            // Default position for the crouch offset


    [System.Serializable]
    public class ThirdPersonCameraPresets
    {

        /// <summary>
        /// Private but serialized, so the mode is picked in the Inspector and is read-only from
        /// code through ThirdPersonCameraMode.
        /// </summary>
        [SerializeField] ThirdPersonCameraModes _thirdPersonCameraMode;
        public string PresetName;
        public Vector3 Offset;
        public float crouchOffset;
        public Vector3 aimingOffset;
        /// <summary>
        /// Explicit zero is the same value a new Vector3 field gets anyway.
        /// </summary>
        public Vector3 runningOffset = Vector3.zero;        // Offset of the third person camera when running
        public ThirdPersonCameraModes ThirdPersonCameraMode
        {
            get
            {
                return _thirdPersonCameraMode;
            }
        }    
    }

    /// <summary>
    /// Unity saves enum fields as integers, so inserting or reordering members changes the mode
    /// that saved presets load with.
    /// </summary>
    public enum ThirdPersonCameraModes
    {
        /// <summary>
        /// First member, value 0, so new presets start in this mode.
        /// </summary>
        None,
        FarCam,
        OverShoulderCam,
        LookAtCam
    }
}
