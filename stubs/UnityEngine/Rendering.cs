// Stand-in for Unity's renderers, lights and curves: state only, no picture. A renderer holds one
// blank material unless given others; reading material/materials gives it its own copies the
// first time, as Unity does, while sharedMaterial(s) give the assets themselves. bounds are the
// world box around localBounds (a unit cube unless set, since no mesh is loaded).
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
        int instancedBy;
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set { mats = (Material[])value.Clone(); instancedBy = 0; } }
        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { sharedMaterials = mats.Length > 0 ? mats.Select((m, i) => i == 0 ? value : m).ToArray() : new[] { value }; }
        }
        /// <summary>A copy of the array: assigning an element of it changes nothing, as in Unity.</summary>
        public Material[] materials
        {
            get
            {
                if (instancedBy != GetInstanceID())
                {
                    mats = mats.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    instancedBy = GetInstanceID();
                }
                return (Material[])mats.Clone();
            }
            set { sharedMaterials = value; instancedBy = GetInstanceID(); }
        }
        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }

        public Bounds bounds
        {
            get
            {
                Vector3 min = localBounds.min, max = localBounds.max;
                var b = new Bounds(transform.TransformPoint(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float spotAngle { get; set; } = 30f;
        public float range { get; set; } = 10f;
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public class Gradient { }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Evaluates linearly between keys (tangents are not kept); 0 with no keys.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>Legacy 3D text: state only; it draws through the MeshRenderer that it requires.</summary>
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
