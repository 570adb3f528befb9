/*
 * Builds a FinalIK look-at chain at Start from bones found by name under this object. It uses the
 * first head found, the spine and neck bones in name order, no eye bones, and this transform as
 * the root.
 */
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;

public class SetupLookAtIK : MonoBehaviour
{
    public Transform head;
    public Transform[] spine;
    public Transform root;
    IKSolverLookAt lookAtIK;

    string[] spineNames = { "Bip001 Spine", "Bip001 Spine1", "Bip001 Spine2", "Bip001 Neck", "Bip001 Neck1", 
                            "Bip01 Spine", "Bip01 Spine1", "Bip01 Spine2", "Bip01 Neck", "Bip01 Neck1" };

    string[] headNames = { "Bip01 Head", "Bip001 Head" };

    void Start ()
    {
        lookAtIK = GetComponent<LookAtIK>().solver;
        // "Bip01 Head" is tried before "Bip001 Head". If neither is present, indexing [0] throws.
        head = GetChildrenWithName(transform, headNames)[0];
        spine = GetChildrenWithName(transform, spineNames);
        root = transform;
        lookAtIK.SetChain(spine, head, null, root);
    }

    public Transform[] GetChildrenWithName(Transform aTransform, string[] names)
    {
        List<Transform> children = new List<Transform>();
        // The result follows the order of the names array, and names with no match are skipped.
        for (int i = 0; i < names.Length; i++)
        {
            Transform child = GetChildWithName(aTransform, names[i]);
            if (child != null)
            {
                children.Add (GetChildWithName(aTransform, names[i]));
            }
        }
        return children.ToArray();
    }

    public Transform GetChildWithName(Transform parent, string name)
    {
        // Searches this transform and its active descendants, and returns the first match in
        // hierarchy order.
        Transform[] transforms = parent.GetComponentsInChildren<Transform>();

        foreach (Transform child in transforms)
        {
            if(child.name == name)
            {
                return child;
            }
        }
        return null;
    }
}
