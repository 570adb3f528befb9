/*
 * A world-space InfoPanel3D that is placed relative to its trigger and turns toward the camera
 * every frame. When it takes player controls, it also points the camera at itself and hides the
 * overlay. Close starts the shrink animation instead of destroying the object, and the base
 * Update's ScaleDown destroys it once the scale reaches zero.
 */
using UnityEngine;

public class MultiInfoPanel : InfoPanel3D {

    public override void Close()
    {
        // A Close while the panel is still opening leaves the state as opening, so it keeps
        // growing.
        if (state == State.Open)
        {
            state = State.Closing;
        }
        if (options.TakePlayerControls)
        {
            SwitchToPreviousControls();
        }


    }

    protected override void SwitchToPanelControls()
    {
        latestSchemeBeforeOpen = InputTransmitter.Instance.ActiveScheme;
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.MultiInfoPanel);
        // The camera turns toward the panel before the overlay is hidden, and both happen only
        // when TakePlayerControls is set.
        CameraLookAtPanel(gameObject);
        UIManager.Instance.Overlay.Hide();
    }

    protected override void SwitchToPreviousControls()
    {

        InputTransmitter.Instance.ChangeActiveScheme(latestSchemeBeforeOpen);
        UIManager.Instance.Overlay.Show();
        var lookAtComponent = Camera.main.gameObject.GetComponent<LookAtTarget>();
        // The main camera must have a LookAtTarget component; the camera is pointed back at the
        // panel's position as controls return.
        lookAtComponent.LookAt(gameObject.transform.position, true);

    }

    protected override void Update()
    {
        base.Update();
        // Facing is applied after the base state update every frame, so it holds during growing,
        // shrinking and while open.
        RotateTowardCam();
    }

    private void CameraLookAtPanel(GameObject target)
    {
        var lookAtComponent = Camera.main.gameObject.GetComponent<LookAtTarget>();
        lookAtComponent.LookAt(target.transform.position,false);
    }

    private void RotateTowardCam()
    {
        var directionFromCamera = panelTransform.position - (Camera.main).transform.position;
        if (options.RotatePanelOnlyOnY)
        {
            directionFromCamera.y = 0;
        }

        panelTransform.rotation = Quaternion.LookRotation(directionFromCamera);
    }

    protected override void SetInitialTransform()
    {
        panelTransform = transform;

        // Needs the trigger stored by Open(trigger, sentences, options); the parameterless Open
        // leaves trigger unset.
        panelTransform.position = trigger.gameObject.transform.position + options.PositionAwayFromTrigger;
        panelTransform.LookAt(Camera.main.transform);
        desiredXScale = panelTransform.localScale.x;
        panelTransform.localScale = Vector3.zero;
    }

    private void ScaleUp()
    {
        panelTransform.localScale += new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime * options.OpeningSpeed;
        if (panelTransform.localScale.x >= desiredXScale)
        {
            state = State.Open;
        }

    }

    private void ScaleDown()
    {
        panelTransform.localScale -= new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime * options.OpeningSpeed;
        if (panelTransform.localScale.x <= 0)
        {
            Destroy(gameObject);
        }

    }
}
