// Stands in for the engine's assets (Material, Shader, Texture, Texture2D, Sprite, Mesh, AudioClip), RenderSettings and Resources.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name, even an unknown one, where Unity returns null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            textures = new Dictionary<string, Texture>(source.textures); offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales); colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }
        /// Stand-in: a named blank material (as a bundle or the host makes them).
        public Material(string name) : this((Shader)null) { this.name = name; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetTexture(string prop, Texture t) => textures[prop] = t;
        public Texture GetTexture(string prop) => textures.TryGetValue(prop, out var t) ? t : null;
        public void SetTextureOffset(string prop, Vector2 v) => offsets[prop] = v;
        public Vector2 GetTextureOffset(string prop) => offsets.TryGetValue(prop, out var v) ? v : Vector2.zero;
        public void SetTextureScale(string prop, Vector2 v) => scales[prop] = v;
        public Vector2 GetTextureScale(string prop) => scales.TryGetValue(prop, out var v) ? v : new Vector2(1, 1);
        public void SetColor(string prop, Color c) => colors[prop] = c;
        public Color GetColor(string prop) => colors.TryGetValue(prop, out var c) ? c : Color.white;
        public void SetFloat(string prop, float f) => floats[prop] = f;
        public float GetFloat(string prop) => floats.TryGetValue(prop, out var f) ? f : 0f;
        /// <summary>
        /// Always true, whereas Unity checks whether the material's shader has the property.
        /// </summary>
        public bool HasProperty(string prop) => true;
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public Color GetPixel(int x, int y) => pixels[Idx(x, y)];
        public void SetPixel(int x, int y, Color c) => pixels[Idx(x, y)] = c;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] c) => pixels = (Color[])c.Clone();
        public void Apply() { }
        /// <summary>
        /// Decodes nothing and keeps the texture size: it only reports whether any bytes came,
        /// whereas Unity decodes PNG or JPG data and resizes the texture.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        /// <summary>
        /// Coordinates are always clamped to the edges, whatever wrapMode says; Unity wraps them
        /// under Repeat.
        /// </summary>
        int Idx(int x, int y) => System.Math.Clamp(y, 0, height - 1) * width + System.Math.Clamp(x, 0, width - 1);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        /// <summary>
        /// Empty: normals and bounds are not computed.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        /// Stand-in: a blank clip with a name.
        public static AudioClip Create(string name, float length = 1f) => new AudioClip { name = name, length = length };
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
    }

    /// Unity's Resources: here a registry the host fills with prefabs by name.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// Stand-in: registers a prefab/asset under a name (a GameObject becomes a prefab, out of the scene).
        public static void Register(string name, Object prefab)
        {
            if (prefab is GameObject g) Engine.MakePrefab(g);
            assets[name] = prefab;
        }
        /// <summary>
        /// Only names given to Register are found, not assets from Resources folders as in Unity.
        /// </summary>
        public static Object Load(string path) => assets.TryGetValue(path, out var o) && o ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path, System.Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        internal static void Clear() => assets.Clear();
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
