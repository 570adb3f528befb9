// Stand-in for RootMotion's Final IK: the IK components and the look-at solver keep their state
// (the bone chain that is set); no pose is solved, as there is no animated skeleton.
using UnityEngine;

namespace RootMotion.FinalIK
{
    [System.Serializable]
    public class IKSolverLookAt
    {
        public Transform[] spine = new Transform[0], eyes = new Transform[0];
        public Transform head, root;

        public void SetChain(Transform[] spine, Transform head, Transform[] eyes, Transform root)
        {
            this.spine = spine ?? new Transform[0];
            this.head = head;
            this.eyes = eyes ?? new Transform[0];
            this.root = root;
        }
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
    }

    public class FullBodyBipedIK : MonoBehaviour { }
}
