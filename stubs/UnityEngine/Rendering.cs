// Stand-in for the Unity engine's rendering parts (renderers, materials, textures, sprites, lights, particles): values only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        // Whether a camera sees it; set by the host (default: seen).
        public bool isVisible { get; set; } = true;
        // A renderer given no material has a blank placeholder one (missing art).
        Material[] shared = new Material[1];

        /// <summary>
        /// Unity returns null for a renderer that has no material. Here the read stores a new blank
        /// material and returns it.
        /// </summary>
        public Material sharedMaterial { get => shared[0] ??= new Material(); set => shared[0] = value; }
        public Material material { get => Own(0); set => shared[0] = value; }
        public Material[] materials
        {
            get
            {
                var r = new Material[shared.Length];
                for (int i = 0; i < r.Length; i++) r[i] = Own(i);
                return r;
            }
            set => shared = (Material[])value.Clone();
        }

        // Like Unity, the first read of material(s) swaps in a copy that this renderer alone uses.
        Material Own(int i)
        {
            Material m = shared[i] ??= new Material();
            if (m.owner != this) shared[i] = m = new Material(m) { owner = this, name = m.name + " (Instance)" };
            return m;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class ParticleSystemRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public void SetPosition(int index, Vector3 position)
        {
            // Here the array grows to hold the index. Unity keeps positionCount fixed and reports
            // an index past it as an error.
            if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>
        /// This does nothing here because no trail points are kept. Unity removes all points of the
        /// trail.
        /// </summary>
        public void Clear() { }
    }

    public class Material : Object
    {
        internal Renderer owner;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Texture mainTexture { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        // A colour never set reads as the blank placeholder's white.
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) { colors[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 256;
        public int height { get; set; } = 256;
    }

    public sealed class Texture2D : Texture
    {
        // A blank texture: every pixel is white, any coordinates.
        public Color GetPixel(int x, int y) => Color.white;
    }

    public sealed class Sprite : Object
    {
        Texture2D tex;
        public Texture2D texture => tex ??= new Texture2D();
    }

    public sealed class RenderSettings : Object
    {
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientLight { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public class EllipsoidParticleEmitter : ParticleEmitter { }
}
