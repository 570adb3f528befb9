/*
 * Base class for camera modes. Start runs InitializeMode once, while CamManager calls Enable,
 * Disable and the per-frame update hooks on whichever mode is current.
 */
using UnityEngine;

public abstract class CamMode : MonoBehaviour
{
    public virtual bool IsSwitchable { get { return true; } }
    void Start()
    {
        InitializeMode();
    }
    public abstract void InitializeMode();
    public abstract void Enable();
    public abstract void Disable();
    public abstract void FixedUpdateMode();
    public virtual void UpdateMode() { }
}
