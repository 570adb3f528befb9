using UnityEngine;

/// <summary>
/// The local player's avatar: walks, runs, crouches and jumps from OnFootController input, turns
/// with the mouse in first person or towards the move direction in third person, and drives the
/// author's build and material modes through the two static helpers.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;
    public static EntityPlacementHelper EntityPlacementHelper;
    public static MaterialModeHelper MaterialModeHelper;

    [HideInInspector] public bool crouch;
    [HideInInspector] public bool running;
    [HideInInspector] public bool playerIsStill = true;

    [SerializeField] private FirsPersonProperties _firstPersonProperties = new FirsPersonProperties();
    /// <summary>
    /// Eye point that the first-person camera is parented to; its offsets are local to it.
    /// </summary>
    [SerializeField] private Transform _cameraPivot;

    /// <summary>
    /// Metres per second; walking stays below and running above the 2.25 that the ledge triggers
    /// compare the animator's speed with.
    /// </summary>
    public float walkSpeed = 1.5f;
    public float runSpeed = 4f;
    public float crouchSpeed = 1f;
    public float jumpSpeed = 4f;
    public float gravity = 9.81f;

    private OnFootController _input;
    private OnFootBuildController _buildInput;
    private MaterialBuildController _materialInput;
    private Animator _animator;
    private Transform _cameraTransform;
    private bool _grounded = true;
    private float _groundHeight;
    private float _verticalSpeed;
    private bool _isBuilding;
    private bool _isMaterialMode;

    public FirsPersonProperties FirstPersonProperties => _firstPersonProperties;
    public Transform PlayerCameraTransform => _cameraTransform;
    public bool IsBuilding => _isBuilding;
    public bool IsMaterialMode => _isMaterialMode;

    /// <summary>
    /// Runs only on the owner's avatar: PlayerBehaviour disables this component on the others
    /// before Start.
    /// </summary>
    private void Start()
    {
        Instance = this;
        _input = GetController<OnFootController>();
        _buildInput = GetController<OnFootBuildController>();
        _materialInput = GetController<MaterialBuildController>();
        _animator = GetComponent<Animator>();
        _cameraTransform = Camera.main.transform;

        EntityPlacementHelper = new EntityPlacementHelper();
        EntityPlacementHelper.SetController(_buildInput);
        EntityPlacementHelper.Initialize();
        MaterialModeHelper = new MaterialModeHelper();
        MaterialModeHelper.SetController(_materialInput);

        InteractablesSystem.ActiveMode = DefaultInteractableMode;
        CamManager.Instance.Switch(GameManager.ProjectSettings.GetStartingCameraMode());
    }

    private T GetController<T>() where T : VirtualController
    {
        T controller = GetComponent<T>();
        return controller != null ? controller : gameObject.AddComponent<T>();
    }

    private void Update()
    {
        Move();
        Jump();
        _animator.SetFloat("Speed", playerIsStill ? 0 : crouch ? crouchSpeed : running ? runSpeed : walkSpeed);

        EntityPlacementHelper.UpdateHelper();
        if (GameManager.BuildingSettings.EnableBuildingSystem && GameManager.IsAuthorMode)
        {
            if (_buildInput.OpenBuildPressed && !_isBuilding && !InputManager.Instance.ButtonCooldown)
            {
                InputManager.Instance.ButtonCooldown = true;
                UIManager.Instance.OpenPanel(UI_Panels.BuildingPanel);
            }
            MaterialModeHelper.UpdateHelper();
        }
    }

    /// <summary>
    /// First person moves along the body's axes and turns the body with the mouse (the camera
    /// only pitches); third person moves relative to the camera and faces the move direction.
    /// </summary>
    private void Move()
    {
        if (_input.CrouchPressed)
        {
            crouch = !crouch;
        }
        playerIsStill = Mathf.Abs(_input.HorizontalAxis) < 0.1f && Mathf.Abs(_input.VerticalAxis) < 0.1f;
        running = _input.IsRunning && !playerIsStill && !crouch;

        Vector3 direction;
        if (CamManager.Instance.CurrentMode is FirstPersonMouseLook)
        {
            transform.Rotate(0, _input.CamHorizontal * _firstPersonProperties.firstPersonXSensitivity * Time.deltaTime, 0);
            direction = transform.forward * _input.VerticalAxis + transform.right * _input.HorizontalAxis;
        }
        else
        {
            Vector3 forward = _cameraTransform.forward;
            forward.y = 0;
            Vector3 right = _cameraTransform.right;
            right.y = 0;
            direction = forward.normalized * _input.VerticalAxis + right.normalized * _input.HorizontalAxis;
            if (!playerIsStill)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
        }
        if (direction.magnitude > 1)
        {
            direction.Normalize();
        }
        float speed = crouch ? crouchSpeed : running ? runSpeed : walkSpeed;
        transform.position += direction * speed * Time.deltaTime;
    }

    /// <summary>
    /// A jump rises and falls back to the height it started from.
    /// </summary>
    private void Jump()
    {
        if (_grounded)
        {
            if (!_input.JumpPressed || crouch)
            {
                return;
            }
            _grounded = false;
            _groundHeight = transform.position.y;
            _verticalSpeed = jumpSpeed;
        }
        _verticalSpeed -= gravity * Time.deltaTime;
        Vector3 position = transform.position;
        position.y += _verticalSpeed * Time.deltaTime;
        if (position.y <= _groundHeight)
        {
            position.y = _groundHeight;
            _grounded = true;
        }
        transform.position = position;
    }

    /// <summary>
    /// The camera keeps its world place, so first-person mode eases it into the eye point.
    /// </summary>
    public void SetCameraToFirstPerson()
    {
        _cameraTransform.SetParent(_cameraPivot);
    }

    public void SetIsBuilding(bool isBuilding)
    {
        _isBuilding = isBuilding;
        EventManager.Trigger(isBuilding ? Events.BuildModeStarted : Events.BuildModeEnded);
    }

    /// <summary>
    /// Material mode makes surfaces (EditableMaterial) the interactables looked at, from afar.
    /// </summary>
    public void SetIsMaterialMode(bool isMaterialMode)
    {
        _isMaterialMode = isMaterialMode;
        InteractablesSystem.ActiveMode = isMaterialMode ? InteractablesSystem.InteractableMode.Material : DefaultInteractableMode;
        InteractablesSystem.InteractionMode = isMaterialMode ? InteractionMode.MaterialEdit : InteractionMode.Normal;
        EventManager.Trigger(isMaterialMode ? Events.MaterialModeStarted : Events.MaterialModeEnded);
    }

    /// <summary>
    /// The author looks at built entities; visitors at the ordinary interactables.
    /// </summary>
    private static InteractablesSystem.InteractableMode DefaultInteractableMode =>
        GameManager.IsAuthorMode ? InteractablesSystem.InteractableMode.Build : InteractablesSystem.InteractableMode.Default;
}
