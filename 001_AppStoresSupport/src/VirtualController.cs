/*
 * Base for input controllers. On Start each one registers with the InputTransmitter singleton and
 * fills its AllowedSchemes; it unregisters on disable or destroy. Subclasses supply ReadInput and
 * ShutOffController. IsActive reports whether any allowed scheme is active in the transmitter.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class VirtualController : MonoBehaviour
{
    public enum PlayerController
    {
        Player1,
        Player2,
        Player3,
        Player4
    }
    /// <summary>
    /// Player index; the selection controller casts it to int to read that player's buttons and
    /// axes.
    /// </summary>
    public PlayerController Controller;

    internal InputTransmitter input;
    
    internal abstract void SetAllowedSchemes();
    internal abstract void ReadInput();

    internal abstract void ShutOffController();


    public HashSet<ControllerScheme> AllowedSchemes = new HashSet<ControllerScheme>();



    private void Start()
    {
        input = InputTransmitter.Instance;
        input.AddController(this);

        SetAllowedSchemes();
        
    }

    private void OnEnable()
    {
        if (input) input.AddController(this); // again after a disable; the first time, Start adds it
    }

    private void OnDisable()
    {
        if (InputTransmitter.Instance)
        {
            InputTransmitter.Instance.RemoveController(this);
        }
    }

    private void OnDestroy()
    {
        if (InputTransmitter.Instance)
        {
            InputTransmitter.Instance.RemoveController(this);
        }
    }

    /// <summary>
    /// Returns true at the first allowed scheme the transmitter reports active, and false when none
    /// are active or the set is empty. It uses the input field, which Start assigns, so Start must
    /// have run first.
    /// </summary>
    public bool IsActive()
    {
        foreach (var scheme in AllowedSchemes)
        {
            if (input.SchemeIsActive(scheme))
            {
                return true;
            }
        }

        return false;
    }
}
