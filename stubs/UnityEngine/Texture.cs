// Stand-in for the engine's textures: Texture, Texture2D and RenderTexture are blank images of a
// size; nothing draws into them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w, h;

        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D() : this(0, 0) { }
        public Texture2D(int width, int height) { w = width; h = height; name = ""; }
    }

    public sealed class RenderTexture : Texture
    {
        static readonly List<RenderTexture> pool = new List<RenderTexture>();

        public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; name = ""; }

        public int depth { get; set; }

        /// <summary>The render target that drawing goes to; null is the screen.</summary>
        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            foreach (RenderTexture rt in pool)
                if (rt != null && rt.w == width && rt.h == height && rt.depth == depthBuffer) { pool.Remove(rt); return rt; }
            return new RenderTexture(width, height, depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !pool.Contains(temp)) pool.Add(temp); }

        bool created;

        /// <summary>
        /// Only sets a flag and always reports success here; Unity allocates the texture on the
        /// graphics card.
        /// </summary>
        public bool Create() { created = true; return true; }
        public void Release() { created = false; }
        public bool IsCreated() { return created; }
        public void MarkRestoreExpected() { }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
}
