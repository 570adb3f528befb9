/*
 * Shows either a 3D module, rendered by a separately instantiated studio into the panel's render
 * texture, or a sprite, next to info text, and lets the user spin the module. Initialize must run
 * first, because it creates the input component and the studio that every later call uses. Each
 * frame, Update turns input into two angular speeds and a timer that brings back automatic
 * spinning after a spell without input. Each physics step, RotateModule applies those speeds,
 * decayed by friction, to the studio's inspected transform. Opening records the active control
 * scheme, and closing restores it and clears the studio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlledInspectionPanel : InspectionPanel
{
#pragma warning disable 0649
    [SerializeField]
    private GameObject blackBoxPrefab;
    [SerializeField]
    private InspectionInfoPanel infoPanel;
    [SerializeField]
    private RawImage renderArea;
    [SerializeField]
    private Image imageArea;

    [SerializeField]
    private float rotationSpeed = 2f;
    [SerializeField]
    private float maxRotationSpeed = 6f;
    [SerializeField]
    private float rotateFriction = 0.9f;
    [SerializeField]
    private float safeZone = 0.25f;
    [SerializeField]
    private float timeToAutoRotate = 3f;
#pragma warning restore 0649


    /// <summary>
    /// True lets RotateModule add a steady turn; any rotation input clears it, and HandleAutoRotate
    /// sets it again after timeToAutoRotate seconds without input.
    /// </summary>
    private bool isAutoRotating = true;
    private float autoRotateTimer = 0f;

    /// <summary>
    /// Degrees per physics step about world X (from vertical input) and world Y (from horizontal
    /// input, negated when applied); friction shrinks both every step.
    /// </summary>
    private float xSpeed;
    private float ySpeed;

    /// <summary>
    /// Scheme that was active when the panel opened; AfterClose switches back to it.
    /// </summary>
    private ControllerScheme lastSchemeBeforeOpen;
    private RenderTexture renderAreaTexture;
    private InspectionStudio studio;
    private GameObject inspected;
    private InspectionPanelController _input;

    public override ControllerScheme SchemeChangedToOnOpen
    {
        get
        {
            return ControllerScheme.InspectionPanel;
        }
    }

    public override void Initialize()
    {
        // Scales the inspector value down, so the default 2 becomes 0.4 per unit of mouse axis;
        // each further call to Initialize scales it again.
        rotationSpeed = rotationSpeed * 0.2f;
        _input = gameObject.AddComponent<InspectionPanelController>();
        infoPanel.SetInput(_input);
        // The cast yields null when the area's texture is not a RenderTexture, and that null is
        // what the studio camera then receives.
        renderAreaTexture = renderArea.texture as RenderTexture;

        AddStudio();
    }

    /// <summary>
    /// Order: switch the visible area, place the copy in the studio, fill the info panel, then
    /// open.
    /// </summary>
    public override void InspectModule(GameObject module, MultiInfoTrigger infoTrigger)
    {
        StartModelInspecting();
        studio.CreateInspectedItem(module);
        ShowInfo(infoTrigger);
        Open();
    }

    public override void InspectImage(Sprite sprite, MultiInfoTrigger infoTrigger)
    {
        StartImageInspecting();
        imageArea.sprite = sprite;
        ShowInfo(infoTrigger);
        Open();
    }

    public override void AfterOpen() {
        // Read after opening, so that closing can return the user to whatever scheme was active at
        // that point.
        lastSchemeBeforeOpen = InputTransmitter.Instance.GetCurrentScheme();
        // Starting the timer at the threshold means that within two Updates it passes
        // timeToAutoRotate, so auto-rotation comes back on even if input had stopped it in an
        // earlier session.
        autoRotateTimer = timeToAutoRotate;
    }

    public override void AfterClose() {
        InputTransmitter.Instance.ChangeActiveScheme(lastSchemeBeforeOpen);
        // Destroys the inspected copy and zeroes the pivot's rotation, so the next module starts
        // upright.
        studio.Reset();
    }

    private void AddStudio() {
        // Keeps a single studio per panel if Initialize runs more than once.
        if (studio != null) {
            return;
        }
        GameObject studioInstance = Instantiate(blackBoxPrefab);
        studio = studioInstance.GetComponent<InspectionStudio>();
        studio.SetTargetRenderTexture(renderAreaTexture);
    }

    private void StartModelInspecting() {
        renderArea.gameObject.SetActive(true);
        imageArea.gameObject.SetActive(false);

    }

    private void StartImageInspecting() {
        renderArea.gameObject.SetActive(false);
        imageArea.gameObject.SetActive(true);
    }

    private void ShowInfo(MultiInfoTrigger infoTrigger) {
        infoPanel.SetInfo(infoTrigger.sentences);
        // A null or empty title term falls back to the literal title INFO.
        if (!string.IsNullOrEmpty(infoTrigger.PanelTitleTerm))
        {
            infoPanel.SetTitle(infoTrigger.PanelTitleTerm);
        }
        else
        {
            infoPanel.SetTitle("INFO");
        }
    }

    void Update()
    {
        // Input runs before the auto-rotate check, so a frame with input resets the timer before
        // it is tested.
        PerformInputs();
        HandleAutoRotate();
    }

    private void PerformInputs()
    {
        PerformKeyboardButtons();
        PerformMouseRotation();
        // Buttons run after the mouse, so when both are active in one frame the button values
        // overwrite the mouse speeds.
        PerformButtonRotation();
    }

    private void PerformKeyboardButtons()
    {
        if (_input.ClosePressed)
        {
            Close();
        }
    }

    private void PerformMouseRotation()
    {
        if (HorizontalGrabStarted())
        {
            SetRotateSpeed(out ySpeed, _input.MouseHorizontal * rotationSpeed);
        }

        if (VerticalGrabStarted())
        {
            SetRotateSpeed(out xSpeed, _input.MouseVertical * rotationSpeed);
        }
    }

    private bool HorizontalGrabStarted()
    {
        // Grab must be held and the axis must exceed the dead zone; with safeZone 0.25, an axis of
        // 0.2 leaves the speed to decay by friction.
        return _input.Grab && Mathf.Abs(_input.MouseHorizontal) > safeZone;
    }

    private bool VerticalGrabStarted()
    {
        return _input.Grab && Mathf.Abs(_input.MouseVertical) > safeZone;
    }

    private void PerformButtonRotation()
    {
        // Any nonzero axis counts as a push, so even a tiny push stops auto-rotation and, through
        // CalculatePush returning 0, sets both speeds to zero.
        if (PushIsBeingApplied())
        {
            SetRotateSpeed(out ySpeed, CalculatePush(_input.HorizontalButtonAxis));
            SetRotateSpeed(out xSpeed, CalculatePush(_input.VerticalButtonAxis));
        }
    }

    private bool PushIsBeingApplied()
    {
        return System.Math.Abs(_input.HorizontalButtonAxis) > 0f ||
            System.Math.Abs(_input.VerticalButtonAxis) > 0f;
    }

    private void SetRotateSpeed(out float speed, float value)
    {
        StopAutoRotating();
        // Clamps to ±maxRotationSpeed: a mouse axis of 20 times 0.4 gives 8, which is stored as 6.
        speed = Mathf.Clamp(value, -maxRotationSpeed, maxRotationSpeed);
    }

    private float CalculatePush(float force)
    {
        if (System.Math.Abs(force) > safeZone)
        {
            return force;
        }
        return 0f;
    }

    private void HandleAutoRotate()
    {
        // Accumulates frame time until it passes timeToAutoRotate, then stops counting and keeps
        // auto-rotation on; StopAutoRotating resets it to zero.
        if (autoRotateTimer > timeToAutoRotate)
        {
            isAutoRotating = true;
        }
        else
        {
            autoRotateTimer += Time.deltaTime;
        }
    }

    protected override void RotateModule()
    {
        if (ShouldAutoRotate())
        {
            AutoRotate();
        }

        RotateInspectedPhysically();
    }

    private bool ShouldAutoRotate()
    {
        // Both the inspector switch from InspectionPanel and the idle state must allow it.
        return autoRotate && isAutoRotating;
    }

    private void AutoRotate()
    {
        // A fixed 0.2 degrees per physics step about world Y, on top of any remaining manual
        // speed.
        studio.GetInspectedPosition().Rotate(new Vector3(0f, 0.2f, 0f), Space.World);
    }

    private void RotateInspectedPhysically()
    {
        // Decays before applying: with friction 0.9, a speed of 4 becomes 3.6, then 3.24, then
        // 2.92 degrees over the next steps.
        xSpeed *= rotateFriction;
        ySpeed *= rotateFriction;
        // A positive horizontal input gives a negative turn about world Y.
        studio.GetInspectedPosition().Rotate(new Vector3(xSpeed, -ySpeed, 0f), Space.World);
    }

    private void StopAutoRotating()
    {
        autoRotateTimer = 0f;
        isAutoRotating = false;
    }
}
