// Stand-in for Unity UI's graphics (Graphic, Image, RawImage, Text): plain state, nothing drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;

        /// <summary>Makes a child GameObject of owner holding a new T, as a control's scene would have.</summary>
        internal static T Child<T>(Component owner, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go.AddComponent<T>();
        }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        /// <summary>The height of the text's lines (no wrapping is computed).</summary>
        public virtual float preferredHeight => string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length * fontSize * 1.15f;
    }
}
