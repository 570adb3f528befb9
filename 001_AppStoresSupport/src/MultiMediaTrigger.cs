/*
 * Passes physics trigger enter and exit events from non-trigger colliders to a MultiMediaPanel set
 * through SetMultiMediaPanel.
 */
using UnityEngine;

public class MultiMediaTrigger : MonoBehaviour {

    private MultiMediaPanel multiMediaPanel;

    public void SetMultiMediaPanel(MultiMediaPanel multiMediaPanel)
    {
        this.multiMediaPanel = multiMediaPanel;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Other trigger volumes are ignored; only non-trigger colliders count.
        if (other.isTrigger)
        {
            return;
        }

        // Unity's bool conversion is false when no panel is set or the panel is destroyed, so
        // those events are dropped.
        if (multiMediaPanel)
        {
            multiMediaPanel.RegisterTriggerEnter();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.isTrigger)
        {
            return;
        }

        if (multiMediaPanel)
        {
            multiMediaPanel.RegisterTriggerExit();
        }
    }
}
