// Stands in for Unity's assets and renderers: textures, sprites, meshes, materials, text meshes, gradients and Resources (blank placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
        public FilterMode filterMode;
    }

    public class Texture2D : Texture
    {
        int w, h;
        Color[] pixels;
        public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[w * h]; name = ""; }
        public override int width { get { return w; } }
        public override int height { get { return h; } }
        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge here, unlike Unity, where the
        /// texture's wrap mode decides and the default repeats.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public void Apply() { }
    }

    public class Sprite : Object { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
        /// <summary>
        /// Every property name sets the one colour here, unlike Unity, where only the main colour
        /// property changes Material.color.
        /// </summary>
        public void SetColor(string property, Color c) { color = c; }
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh sharedMesh; }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Projector : Behaviour { }

    public class ParticleSystem : Component { public Color startColor = Color.white; }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }
    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        GradientAlphaKey[] alphas = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public GradientAlphaKey[] alphaKeys { get { return (GradientAlphaKey[])alphas.Clone(); } }
        public void SetKeys(GradientColorKey[] colors, GradientAlphaKey[] alphaKeys)
        {
            colorKeys = (GradientColorKey[])colors.Clone();
            Array.Sort(colorKeys, (a, b) => a.time.CompareTo(b.time));
            alphas = (GradientAlphaKey[])alphaKeys.Clone();
            Array.Sort(alphas, (a, b) => a.time.CompareTo(b.time));
        }
        internal Gradient Copy() { var g = new Gradient(); g.SetKeys(colorKeys, alphas); return g; }

        /// <summary>Blends linearly between the keys on each side of t.</summary>
        public Color Evaluate(float t)
        {
            Color c = colorKeys[colorKeys.Length - 1].color;
            for (int i = 0; i < colorKeys.Length; i++)
                if (t <= colorKeys[i].time)
                {
                    c = i == 0 ? colorKeys[0].color : colorKeys[i - 1].color + (colorKeys[i].color - colorKeys[i - 1].color) * ((t - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time));
                    break;
                }
            c.a = alphas[alphas.Length - 1].alpha;
            for (int i = 0; i < alphas.Length; i++)
                if (t <= alphas[i].time)
                {
                    c.a = i == 0 ? alphas[0].alpha : alphas[i - 1].alpha + (alphas[i].alpha - alphas[i - 1].alpha) * ((t - alphas[i - 1].time) / (alphas[i].time - alphas[i - 1].time));
                    break;
                }
            return c;
        }
    }

    /// <summary>The game's art is not in this repository: every load gives a blank placeholder named after its path.</summary>
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>
        /// A path with nothing at it still gives an object here, unlike Unity, which gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object o)) loaded[key] = o = new T { name = path };
            return (T)o;
        }
    }
}
