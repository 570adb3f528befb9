// Stand-in for Unity's Camera: state only (no picture is drawn). Camera.main is the first enabled
// camera tagged "MainCamera" on an active object.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public static Camera main
            => Engine.Find(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }
}
