using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class AntiAliasSwitcher : MonoBehaviour {

    PostProcessLayer ppLayer;

    void Awake() {
        // anti-aliasing is turned off to save performance
        ppLayer = gameObject.GetComponent<PostProcessLayer>();
        // Overrides any mode set in the inspector. A PostProcessLayer must be on this object.
        ppLayer.antialiasingMode = PostProcessLayer.Antialiasing.None;
    }
}
