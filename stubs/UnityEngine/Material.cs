// Stand-in for UnityEngine.Material and Shader: a material keeps its shader, colours, textures
// and numbers by property name; nothing renders them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps shaders by name, and a material's colours, textures, offsets, scales and numbers in
    /// dictionaries keyed by property name; a copied material gets its own dictionaries.
    /// </summary>
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader(string name) { this.name = name; }

        /// <summary>The shader of that name; the stand-in has each one the code names.</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Any non-empty name makes a shader here, unlike Unity, where Find gives null for a
            // shader it cannot find.
            if (!shaders.TryGetValue(name, out Shader s) || s == null) shaders[name] = s = new Shader(name);
            return s;
        }

        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        int renderQueueValue = -1;

        public Material(Shader shader) { this.shader = shader; name = ""; }

        public Material(Material source)
        {
            if (source == null) throw new System.ArgumentNullException(nameof(source));
            name = source.name;
            shader = source.shader;
            renderQueueValue = source.renderQueueValue;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader { get; set; }

        /// <summary>The queue set on the material, else the shader's (the stand-in's shaders are all Geometry, 2000).</summary>
        public int renderQueue { get { return renderQueueValue >= 0 ? renderQueueValue : 2000; } set { renderQueueValue = value; } }

        public Color color { get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return offsets.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.zero; } set { offsets["_MainTex"] = value; } }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }

        /// <summary>Readies a pass of the shader for drawing; there is nothing to draw with.</summary>
        public bool SetPass(int pass) { return true; }

        internal override Object CloneAsset() { return new Material(this); }
    }
}
