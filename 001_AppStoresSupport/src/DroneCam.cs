/*
 * A free-flying camera mode. Each FixedUpdateMode turns the camera from the look axes and moves it
 * from strafe, rise and forward input, with a run multiplier that grows while run is held. Its
 * collider is on only while the mode is active, and enabling the mode switches input to the drone
 * scheme. InitializeMode must run before FixedUpdateMode, because it adds the DroneController that
 * supplies the input.
 */
using UnityEngine;

public class DroneCam : CamMode
{
    DroneController _input;
    [Range(0, 1)]
    public float FlightSpeed = 0.05f;
    [Range(0, 1)]
    public float RiseSpeed = 0.05f;
    public float RotateSensitivity = 7;
    /// <summary>
    /// Pitch limits in degrees; camXRotation is clamped to this range and then negated into the x
    /// Euler angle.
    /// </summary>
    float MinimumY = -89, MaximumY = 70;
    Transform thisCamera;
    Vector3 desiredPosition;
    Quaternion desiredRotation;
    Collider droneCollider;

    float camXRotation = 0, camYRotation = 0;
    float mainSpeed = 100f; //regular speed
    private float shiftAdd = 250.0f; //multiplied by how long shift is held. Basically running
    private float maxShift = 1000.0f; //Maximum speed when holdin gshift
    /// <summary>
    /// Run multiplier: it grows by deltaTime on each step that run is held, and halves back toward
    /// 1 once run is released.
    /// </summary>
    private float totalRun = 1.0f;
    private void Awake()
    {
        droneCollider = GetComponent<Collider>();
        droneCollider.enabled = false;
    }
    void OnEnable()
    {
        thisCamera = transform;
        HandleDesiredPosition();
    }

    Vector3 GetBaseInput()
    {
        //returns the basic values, if it's 0 than it's not active.
        return new Vector3(FlightSpeed * _input.StrafeMove, FlightSpeed * _input.RiseMove, FlightSpeed * _input.ForwardMove);
    }

    void HandleDesiredPosition()
    {
        desiredPosition = Vector3.zero;
    }

    public override void InitializeMode()
    {
        _input = gameObject.AddComponent<DroneController>();
    }

    public override void Enable()
    {
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.Drone);
        droneCollider.enabled = true;
    }

    public override void Disable()
    {
        droneCollider.enabled = false;
    }

    public override void FixedUpdateMode()
    {
        camXRotation += _input.CamVerticalAxis * RotateSensitivity;
        camYRotation += _input.CamHorizontalAxis * RotateSensitivity;
        camXRotation = Mathf.Clamp(camXRotation, MinimumY, MaximumY);
        thisCamera.localEulerAngles = new Vector3(-camXRotation, camYRotation, 0);

        //keyboard movement
        Vector3 move = GetBaseInput();
        if (_input.Run)
        {
            totalRun += Time.deltaTime;
            // Example: a base move of 0.05 with totalRun at 3 gives 0.05 * 3 * 250 = 37.5, before
            // the clamp and the deltaTime scaling.
            move = move * totalRun * shiftAdd;
            move.x = Mathf.Clamp(move.x, -maxShift, maxShift);
            move.y = Mathf.Clamp(move.y, -maxShift, maxShift);
            move.z = Mathf.Clamp(move.z, -maxShift, maxShift);
        }
        else
        {
            // Halves with a floor of 1; for example, 8 becomes 4, then 2, then 1 on later steps.
            totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
            move = move * mainSpeed;
        }

        // Called from FixedUpdate, where Time.deltaTime returns the fixed timestep.
        move = move * Time.deltaTime;
        Vector3 newPosition = transform.position;
        // Holding Space keeps the height: the move is applied in local space, and then only the
        // new x and z are kept.
        if (Input.GetKey(KeyCode.Space))
        { //If player wants to move on X and Z axis only
            transform.Translate(move);
            newPosition.x = transform.position.x;
            newPosition.z = transform.position.z;
            transform.position = newPosition;
        }
        else
        {
            transform.Translate(move);
        }
    }
}
