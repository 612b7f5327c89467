// Stand-in of the Unity engine: rendering types. Nothing is drawn; they hold the state the scripts set and read.
using System;

namespace UnityEngine
{
    public class Texture : Object { }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        readonly int width;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        /// <summary>
        /// This stub does nothing here, unlike Unity, which uploads the pixels set since the last
        /// call to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
    }

    public class Sprite : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public int sortingLayerID;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
        public bool receiveShadows = true;
        public Material sharedMaterial;
    }

    /// <summary>The project's sorting layers; ids are the layer's place in the table.</summary>
    public struct SortingLayer
    {
        static readonly string[] names = { "Default", "BackGround", "Object", "Enemy", "Player", "Weapon", "Effect", "ForeGround" };

        public int id { get; private set; }
        public string name { get; private set; }

        public static SortingLayer[] layers
        {
            get
            {
                var result = new SortingLayer[names.Length];
                // In Unity, SortingLayer.id is a unique id and not the layer's place in the list;
                // in this stub the two are the same.
                for (int i = 0; i < names.Length; i++) result[i] = new SortingLayer { id = i, name = names[i] };
                return result;
            }
        }
    }

    public class Camera : Behaviour { }
    public class Light : Behaviour { }
    public class GUILayer : Behaviour { }
    public class FlareLayer : Behaviour { }

    /// <summary>Plays for its duration, then stops; Pause holds it where it is.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool playOnAwake = true;
        [NonSerialized] float time;
        [NonSerialized] bool playing, paused, begun;

        /// <summary>With playOnAwake, playing as soon as its object is active (a spawned effect is playing before its first step).</summary>
        public bool isPlaying { get { Begin(); return playing && !paused; } }
        public bool isPaused { get { return paused; } }

        void Begin()
        {
            if (!begun && gameObject.activeInHierarchy) { begun = true; if (playOnAwake) Play(); }
        }

        public void Play()
        {
            if (!playing || paused) { if (!paused) time = 0; playing = true; paused = false; }
            begun = true;
        }

        public void Pause()
        {
            if (playing) paused = true;
        }

        internal override void EngineUpdate()
        {
            Begin();
            if (!playing || paused) return;
            time += Time.deltaTime;
            // This stub always stops once duration is reached, unlike Unity, where a system loops
            // by default.
            if (time >= duration) playing = false;
        }
    }
}
