// Stand-in for Unity UI's canvas and layout components (CanvasGroup, CanvasScaler, LayoutElement,
// HorizontalLayoutGroup): plain state; the row is the only layout computed.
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

    /// <summary>Lays its active children out in a row, left to right in their order, after each
    /// frame's updates (the canvas's rebuild); a child has no width here, so each sits spacing after
    /// the last.</summary>
    public class HorizontalLayoutGroup : EventSystems.UIBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            float x = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) { child.localPosition = new Vector3(x, 0, 0); x += spacing; }
        }
    }
}
