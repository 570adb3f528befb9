/*
 * Shows a single text panel, created from a prefab near this object, and animates it in and out.
 * The text can be replaced by a download from innerTextUrl. Play on a closed state creates the
 * panel, sets its text and optional localization term, positions it and shrinks it to zero.
 * UpdateContent then turns it toward the main camera and scales it each frame according to the
 * state. Pause starts shrinking an open panel, and DestroyPanel returns everything to Closed when
 * the scale reaches zero.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using I2.Loc;

public class InfoPanelContent : PanelContent
{
    /// <summary>
    /// This state is separate from InfoPanel3D's own state; only this component's state drives the
    /// animation here.
    /// </summary>
    enum State
    {
        Open,
        Closed,
        Openning,
        Closing,

    }

    public GameObject InfoPanel3D_prefab;

    [TextArea]
    public string DisplayedText;
    public string LocalizationTerm;
    public string innerTextUrl;

    public bool RotatePanelOnlyOnY;
    public Vector3 positionAwayFromTrigger;

    /// <summary>
    /// panel and panelTransform are null while closed, and UpdateContent returns early in that
    /// case.
    /// </summary>
    private InfoPanel3D panel;
    private Transform panelTransform;
    [Range(.5f, 2f)]
    public float OpeningSpeed = 1;
    private State state = State.Closed;
    private float desiredXScale;
    private Vector3 originalPosition;

    private void Start()
    {
        originalPosition = transform.position;
        if (!innerTextUrl.IsNullOrEmpty())
        {
            StartCoroutine(LoadContentFromUrl());
        }
    }

    public override void UpdateContent()
    {
        if (panel == null)
        {
            return;
        }
        // Turning toward the camera every frame overrides the LookAt set when the panel was
        // created.
        PanelRotateTowardCam();

        if (state == State.Openning)
        {
            ScaleUp();
        }

        if (state == State.Closing)
        {
            ScaleDown();
        }

    }

    private IEnumerator LoadContentFromUrl()
    {

        WWW www = new WWW(innerTextUrl);
        yield return www;
        // Text from the URL replaces DisplayedText and updates any panel already shown; a failed
        // load keeps the configured text.
        if (www.error == null)
        {
            DisplayedText = www.text;
            if (panel != null)
            {
                panel.DisplayedText.text = www.text;
            }
        }
        www.Dispose();

    }

    public override void Pause()
    {
        // A panel that is still opening ignores Pause and keeps growing.
        if (state == State.Open)
        {
            state = State.Closing;
        }

    }

    public override void Play()
    {
        // Play only acts when closed, so repeated plays never create a second panel.
        if (state == State.Closed)
        {
            ShowPanel();
        }
    }

    public override void Stop()
    {

    }

    private void PanelRotateTowardCam()
    {
        // The direction points from the camera to the panel, so LookRotation points the panel's
        // forward axis away from the camera.
        var directionFromCamera = panelTransform.position - (Camera.main).transform.position;

        if (RotatePanelOnlyOnY)
        {
            // Zeroing y turns the panel only around the vertical axis, keeping it upright when the
            // camera is above or below it.
            directionFromCamera.y = 0;
        }

        panelTransform.rotation = Quaternion.LookRotation(directionFromCamera);
    }

    private void ShowPanel()
    {
        // The state is set to opening before the panel exists; UpdateContent starts scaling on the
        // next update.
        state = State.Openning;
        CreatePanel();
        SetPanelTransform();

    }

    private void CreatePanel()
    {
        var panelGO = Instantiate(InfoPanel3D_prefab);
        panel = panelGO.GetComponent<InfoPanel3D>();
        // The plain text is set first; a localization term, when set, is applied after it.
        panel.DisplayedText.text = DisplayedText;
        panelTransform = panel.transform;
        if (!LocalizationTerm.IsNullOrEmpty())
        {
            panel.SetLocalizationTerm(LocalizationTerm);
        }
    }

    private void SetPanelTransform()
    {
        // The offset is added in world space to this object's position.
        panelTransform.position = gameObject.transform.position + positionAwayFromTrigger;
        panelTransform.LookAt(Camera.main.transform);
        // The target scale is saved before zeroing, so ScaleUp knows when to stop.
        desiredXScale = panelTransform.localScale.x;
        panelTransform.localScale = Vector3.zero;
    }

    private void ScaleUp()
    {
        // Scale grows by 0.01 × OpeningSpeed per second; with OpeningSpeed 2 and a target of 0.02,
        // opening takes 1 second.
        panelTransform.localScale += new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime * OpeningSpeed;
        if (panelTransform.localScale.x >= desiredXScale)
        {
            state = State.Open;

        }
    }

    private void ScaleDown()
    {
        panelTransform.localScale -= new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime * OpeningSpeed;
        if (panelTransform.localScale.x <= 0)
        {
            DestroyPanel();
        }
    }

    private void DestroyPanel()
    {
        // Clearing panel, the state and the transform lets the next Play create a new panel.
        Destroy(panel.gameObject);
        panel = null;
        state = State.Closed;

        panelTransform = null;
    }

}
