/*
 * Holds a camera that renders into a given texture and a pivot transform where a copy of the
 * inspected module is placed, centred and scaled to fit. CreateInspectedItem fills the pivot and
 * Reset empties it.
 */
using UnityEngine;

public class InspectionStudio : MonoBehaviour {
   
#pragma warning disable 0649
    [SerializeField]
    private Camera studioCam;
    [SerializeField]
    private Transform inspectedPosition;
#pragma warning restore 0649

    private GameObject inspectedItem;
    
    public Transform GetInspectedPosition() {
        return inspectedPosition;
    }

    public void SetTargetRenderTexture(RenderTexture texture) {
        studioCam.targetTexture = texture;
        studioCam.enabled = true;
    }

    public void Reset() {
        inspectedPosition.localRotation = Quaternion.identity;
        Destroy(inspectedItem);
    }

    public GameObject CreateInspectedItem(GameObject item) {
        // The copy is parented to the pivot, and its Rigidbody is removed so that physics does not
        // move it while it is shown.
        inspectedItem = Instantiate(item, inspectedPosition);
        Rigidbody rb = inspectedItem.GetComponent<Rigidbody>();
        if (rb != null) {
            Destroy(rb);
        }
        var bounds = GetEncompassingBounds();
        var positionOffset = inspectedPosition.position - bounds.center;
        inspectedItem.transform.position += positionOffset;
        // Sum of the full sizes on the three axes: a 1×2×2 bounds has extents 0.5+1+1, which
        // doubles to 5, and GetScaleFactor then returns 5/5 = 1.
        var longestAxes = (bounds.extents.x + bounds.extents.y + bounds.extents.z) * 2;
        inspectedPosition.localScale *= GetScaleFactor(longestAxes);
        return inspectedItem;
    }

    Bounds GetEncompassingBounds() {
        MeshRenderer[] childRenderers = inspectedItem.GetComponentsInChildren<MeshRenderer>();
        Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
        for (int i = 0; i < childRenderers.Length; i++) {
            // Until the bounds have nonzero extents, each renderer replaces them, so the empty box
            // at the origin is never merged in.
            if (bounds.extents == Vector3.zero) {
                bounds = childRenderers[i].bounds;
            } else {
                bounds.Encapsulate(childRenderers[i].bounds);
            }
        }
        return bounds;
    }

    float GetScaleFactor(float longestAxes) {
        return 5f /longestAxes ;
    }
}
