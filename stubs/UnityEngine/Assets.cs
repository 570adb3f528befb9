// Stand-in for Unity's assets: textures, sprites, materials, shaders, fonts, text and audio
// clips. They keep their state only: there is no picture and no sound here. A missing piece of
// art is one of these, blank.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>The encoded image that was loaded into it, if any.</summary>
        internal byte[] data = Array.Empty<byte>();
        public Texture2D() : this(2, 2) { }
        /// <summary>
        /// The format and mipChain arguments are ignored and no pixels are kept, whereas Unity
        /// allocates a texture in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = false)
        {
            this.width = width;
            this.height = height;
        }
        /// <summary>Reads the size from a PNG or JPEG header; false when the bytes are not an image.</summary>
        public bool LoadImage(byte[] bytes)
        {
            // Unlike Unity, which decodes the image into the texture's pixels, this reads only the
            // width and height from the header and keeps the bytes as given.
            if (bytes == null || bytes.Length < 24) return false;
            if (bytes[0] == 0x89 && bytes[1] == 'P')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
            else if (bytes[0] == 0xFF && bytes[1] == 0xD8)
            {
                for (int i = 2; i + 8 < bytes.Length;)
                {
                    if (bytes[i] != 0xFF) return false;
                    int marker = bytes[i + 1], len = bytes[i + 2] << 8 | bytes[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { height = bytes[i + 5] << 8 | bytes[i + 6]; width = bytes[i + 7] << 8 | bytes[i + 8]; break; }
                    i += 2 + len;
                }
            }
            else return false;
            data = bytes;
            return true;
        }
        public bool Resize(int width, int height) { this.width = width; this.height = height; return true; }
        /// <summary>
        /// Returns the bytes last given to LoadImage unchanged, or an empty array, and ignores
        /// quality; Unity encodes the texture's pixels as a JPEG.
        /// </summary>
        public byte[] EncodeToJPG(int quality = 75) => data;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with that name, where Unity returns null for a shader it
        /// can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.props) props[p.Key] = p.Value;
        }
        internal Material() { }
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out var v) ? (Color)v : Color.white;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? (Texture)v : null;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) ? (float)v : 0f;
        public Vector2 mainTextureScale { get => props.TryGetValue("_MainTex_ST", out var v) ? (Vector2)v : Vector2.one; set => SetTextureScale("_MainTex", value); }
        public void SetTextureScale(string name, Vector2 value) => props[name + "_ST"] = value;
    }

    public class Font : Object { public Material material { get; set; } }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        internal TextAsset() : this("") { }
        public string text { get; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
