// Stand-in for Unity UI's canvas and layout components (CanvasGroup, CanvasScaler, LayoutElement,
// HorizontalLayoutGroup, VerticalLayoutGroup): plain state; the row and the column are the only layouts computed.
using System.Linq;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
namespace UnityEngine.UI
{
    public class CanvasScaler : EventSystems.UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
    public class LayoutElement : EventSystems.UIBehaviour { }

    /// <summary>Lays its active children out in a line, in their order, after each frame's updates (the
    /// canvas's rebuild); a child's size is only as far as its active content reaches along the line, so
    /// each sits spacing after the end of the last.</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : EventSystems.UIBehaviour
    {
        public float spacing;
        internal abstract Vector3 Step { get; }

        void LateUpdate()
        {
            float at = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = Step * at;
                    at += spacing + child.GetComponentsInChildren<Transform>().Max(c => Vector3.Dot(Step, transform.InverseTransformPoint(c.position) - child.localPosition));
                }
        }
    }

    /// <summary>A row, left to right.</summary>
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override Vector3 Step => new Vector3(1, 0, 0); }

    /// <summary>A column, top down.</summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override Vector3 Step => new Vector3(0, -1, 0); }
}
