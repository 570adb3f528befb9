/*
 * Owns the CamMode components on this object and drives the active one from Update and
 * FixedUpdate. It cycles to the next mode when the camera-switch button fires. Switching disables
 * the old mode, enables the new one and raises ModeChanged, so listeners such as the crosshair can
 * react.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CamManager : MonoBehaviour
{
    #region Singelton

    public static CamManager Instance;

    #endregion

    public event Mod_Changed ModeChanged;
    public delegate void Mod_Changed(CamMode camMode);

    List<CamMode> modes = new List<CamMode>();

    CamMode currentMode;

    public CamMode CurrentMode
    {
        get
        {
            return currentMode;
        }
    }

    int camIndex;

    CamController input;

    private void Awake()
    {
        Instance = this;
        input = gameObject.AddComponent<CamController>();
        modes = GetComponents<CamMode>().ToList();
        // The first mode is made current before the removal below, so it stays current even when
        // it is excluded from cycling.
        currentMode = modes[0];

        if (!GameManager.ProjectSettings.enableThirdPerson)
            modes.RemoveAt(0);
    }

    private void FixedUpdate()
    {
        if (currentMode != null)
            currentMode.FixedUpdateMode();

    }

    void Update()
    {
        if (currentMode != null)
            currentMode.UpdateMode();

        // Input is read after the current mode updates, so a switch triggered here takes effect
        // from the next frame's update.
        ReadInput();
    }

    public void NextCam()
    {
        // With one mode or none, there is nothing to cycle to.
        if (modes.Count <= 1) return;

        IncreaseIndex();

        // Non-switchable modes such as LookAtTarget are skipped by recursing on to the next index.
        if (modes[camIndex].IsSwitchable)
            SwitchToMode(modes[camIndex]);
        else
            NextCam();
    }

    public void Switch(Type camMode)
    {
        foreach (var mode in modes)
        {
            if (mode.GetType() == camMode)
            {
                SwitchToMode(mode);
                // Keeps camIndex in step so NextCam continues from the chosen mode; a type that is
                // not in the list changes nothing.
                camIndex = modes.IndexOf(mode);
            }
        }
    }

    void SwitchToMode(CamMode mode)
    {
        currentMode.Disable();
        currentMode = mode;
        currentMode.Enable();
        if (ModeChanged != null)
            ModeChanged(mode);
    }

    public List<CamMode> GetModes()
    {
        return modes;
    }

    void ReadInput()
    {
        if (input.CamSwitchPressed)
            NextCam();
    }

    void IncreaseIndex()
    {
        camIndex++;
        // Wraps past the end; for example, with 3 modes, index 2 moves to 0.
        if (camIndex >= modes.Count)
        {
            camIndex = 0;
        }
    }
}
