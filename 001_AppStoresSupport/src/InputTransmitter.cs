/*
 * Wraps Rewired input for player 0 and gates it on connectivity. While the project requires
 * internet and GameManager reports it lost, most button queries return false and axis queries
 * return 0. It also keeps the virtual controllers registered with it, and Update reads those whose
 * allowed schemes include the active scheme. A scheme change waits one frame, shuts off the old
 * scheme's controllers, switches scheme, sets the cursor from the input settings, and raises
 * OnSchemeChanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

/// <summary>
/// Handles setting and changing controller schemes, direct input reading from Rewired.
/// Represents a general interface into InputReader methods for polling and events.
/// </summary>
public class InputTransmitter : MonoBehaviour
{
    public delegate void SchemeEvent(ControllerScheme scheme);
    public event SchemeEvent OnSchemeChanged;

    private static InputTransmitter inputTransmitter;
    public static InputTransmitter Instance
    {
        // Unity's null check also treats a destroyed transmitter as missing, so the lookup runs
        // again after it is gone.
        get { if (!inputTransmitter) inputTransmitter = FindObjectOfType<InputTransmitter>(); return inputTransmitter; }
    }

    public static Player.ControllerHelper Controllers
    {
        get { return player.controllers; }
    }

    private List<VirtualController> vControllers = new List<VirtualController>();
    
    private bool isInTypingMode = false;

	/// <summary>
	/// controller scheme affects visibility of mouse and touch controls.
    /// a touch scheme should have only touch controls, a pc should have mouse clicks, keyboard and maybe a virtual controller.
	/// </summary>
	private ControllerScheme activeScheme;
	public ControllerScheme ActiveScheme => activeScheme;

	private static Player _player;
	public static Player player {
		get {
			// Resolves Rewired player 0 only while playing, with a transmitter present and
			// ReInput.players available. Otherwise it returns null and retries on the next access.
			if (_player == null && Application.isPlaying && Instance != null && ReInput.players != null) {
				_player = ReInput.players.GetPlayer(0);
			}
			return _player;
		}
	}

	public bool SchemeIsActive(ControllerScheme scheme)
	{
		return scheme == activeScheme;
	}

	public ControllerScheme GetCurrentScheme()
	{
		return activeScheme;
	}

    public void ChangeActiveScheme(ControllerScheme newScheme)
    {
        // Compares with the scheme already applied, so several different requests before the
        // deferred switch runs each start a coroutine and are applied in turn.
        if (newScheme == activeScheme)
            return;
        
        StartCoroutine(ChangeSchemeAfterOneFrame(newScheme));
    }

    IEnumerator ChangeSchemeAfterOneFrame(ControllerScheme newScheme) {
	    yield return null;
        // Runs before activeScheme changes, so GetActiveControllers still returns the old scheme's
        // controllers.
        ShutOffCurrentlyActiveControllers();
        activeScheme = newScheme;
		//set the mouse to visible or not, depending on the new controller
		SetMouseVisibility(newScheme);
        if(OnSchemeChanged!=null) OnSchemeChanged(newScheme);
        
    }
	
	void SetMouseVisibility(ControllerScheme newScheme)
	{
		// Schemes listed in the project's input settings hide and lock the cursor; every other
		// scheme shows it.
		if (GameManager.ProjectSettings.inputSettings.SchemesThatHidesTheMouse.Contains(newScheme))
		{
			TurnCursorOff();
		}
		else
		{
			TurnCursorOn();
		}
    }

	/// <summary>
	/// When player is in menu and needs to use Mouse.
	/// </summary>
    public static void TurnCursorOn()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    /// <summary>
    /// When player is using mouse click
    /// </summary>
    public static void TurnCursorOff()
    {
        // Locked mode keeps the cursor centred while it is hidden.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void AddController(VirtualController c)
    {
        vControllers.Add(c);
    }

    public void RemoveController(VirtualController c)
    {
        vControllers.Remove(c);
    }

    /// <summary>
    /// Builds a new list on each call, in registration order, filtered by the current active
    /// scheme.
    /// </summary>
    public List<VirtualController> GetActiveControllers()
    {
        List<VirtualController> controllers = new List<VirtualController>();
        foreach (VirtualController c in vControllers)
        {
            if (c.AllowedSchemes.Contains(this.activeScheme))
            {
                controllers.Add(c);
            }
        }
        return controllers;
    }

    void Update()
    {
        foreach (VirtualController c in GetActiveControllers())
        {
            // Skips controllers that Unity has destroyed but that were never removed.
            if(c != null)
                c.ReadInput();
        }
    }

    void ShutOffCurrentlyActiveControllers()
    {
        foreach (VirtualController c in GetActiveControllers())
        {
            if(c != null)
                c.ShutOffController();
        }
    }

    private List<VirtualController> virtualControllers = new List<VirtualController>();

    public bool GetButton(int action)
    {
        // Same gate as every connectivity-checked query here: a required but lost connection makes
        // input read as released.
        if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
            return false;
        }
        return player.GetButton(action);
    }

    public bool GetButtonDown(int action)
    {
        if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
            return false;
        }
        return player.GetButtonDown(action);
    }

    public bool GetButtonUp(int action)
    {
	    if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
		    return false;
	    }
	    return player.GetButtonUp(action);
    }
	/// <summary>
	/// returns true if any key is pressed on the controller,
	/// useful for UI commmands and quicktime events
	/// </summary>
	public bool GetAnyKey()
	{
		// Reports whether any button on player 0 went down this frame, with no connectivity check.
		return player.GetAnyButtonDown();
	}

    public float GetAxis(int action)
    {
	    if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
		    return 0;
	    }
	    return player.GetAxis(action);
    }
	public float GetAxisRaw(int action)
	{
		if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
			return 0;
		}
		return player.GetAxisRaw(action);
	}
	/// <summary>
	/// The playerId overloads look up the Rewired player on every call instead of using the cached
	/// player 0.
	/// </summary>
	public bool GetButton(int action, int playerId)
	{
		if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
			return false;
		}
		return ReInput.players.GetPlayer(playerId).GetButton(action);
	}

	public bool GetButtonDown(int action, int playerId)
	{
		if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
			return false;
		}
		return ReInput.players.GetPlayer(playerId).GetButtonDown(action);
	}

	public bool GetButtonUp(int action, int playerId)
	{
		if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
			return false;
		}
		return ReInput.players.GetPlayer(playerId).GetButtonUp(action);
	}
	public float GetAxis(int action, int playerId)
	{
		if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
			return 0;
		}
		return ReInput.players.GetPlayer(playerId).GetAxis(action);
	}

	public float GetAxisRaw(int action, int playerId)
	{
		if (GameManager.ProjectSettings.internetConnectionRequired && !GameManager.InternetConnectionEstablished) {
			return 0;
		}
		return ReInput.players.GetPlayer(playerId).GetAxisRaw(action);
	}

}
