// Stand-in for Unity's LayerMask: a bit mask of layers (one int), and layer names by index.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>Built-in names; any other name asked for gets the next free index from 8 on.</summary>
        static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name)
        {
            int i = Array.IndexOf(layers, name);
            if (i >= 0 || string.IsNullOrEmpty(name)) return i;
            if (layers.Length == 32) return -1;
            Array.Resize(ref layers, layers.Length + 1);
            layers[^1] = name;
            return layers.Length - 1;
        }
    }
}
