// Stand-in for Unity UI's canvas and layout components (CanvasGroup, CanvasScaler, LayoutElement):
// plain state, no layout is computed.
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
}
