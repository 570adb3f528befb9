// Stand-in for Unity's Animator: no clips play; parameters are kept by name hash so that what the
// code sets can be read back. A clone starts with no parameters set, like a fresh controller.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public bool applyRootMotion { get; set; }

        /// <summary>A stable 32-bit hash of the name (FNV-1a), the same in every run.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name) h = (h ^ ch) * 16777619;
            return (int)h;
        }

        T Get<T>(int id) => parameters.TryGetValue(id, out var v) && v is T t ? t : default;
        public float GetFloat(int id) => Get<float>(id);
        public void SetFloat(int id, float value) => parameters[id] = value;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public bool GetBool(int id) => Get<bool>(id);
        public void SetBool(int id, bool value) => parameters[id] = value;
    }
}
