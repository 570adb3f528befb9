/*
 * Base for inspection panels: subclasses load a module or an image and supply the rotation that
 * FixedUpdate runs on each physics step.
 */
using UnityEngine;


public abstract class InspectionPanel : UiPanel
{
    [SerializeField]
    protected bool autoRotate = true;
    public abstract void InspectModule(GameObject module, MultiInfoTrigger infoTrigger);
    public abstract void InspectImage(Sprite sprite, MultiInfoTrigger infoTrigger);
    protected abstract void RotateModule();

    void FixedUpdate()
    {
        RotateModule();
    }
}
