/*
 * Stand-in for the engine's drawing, UI and sound components. Nothing is drawn or played: each keeps
 * the values the scripts set, and AudioSource.PlayOneShot prints "sound: CLIPNAME".
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material ownMaterial;

        public bool enabled = true;

        public Material material
        {
            // Makes a fresh Material with no shader and no colours, whereas Unity's
            // renderer.material returns a copy of the shared material.
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new Shader with that name, where Unity's Shader.Find returns null for a
        /// name it does not know.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader;

        public void SetColor(string name, Color value) { colors[name] = value; }

        public override string ToString()
        {
            return (shader == null ? "no shader" : shader.name) + string.Concat(colors.Select(c => " " + c.Key + "=" + c.Value));
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    // Keeps its parameters; nothing is animated.
    public class Animator : Behaviour
    {
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Engine.Out.WriteLine("sound: " + (clip == null ? "none" : clip.name)); }
    }

    public class CanvasRenderer : Component
    {
        public float alpha { get; private set; } = 1;

        public void SetAlpha(float alpha) { this.alpha = alpha; }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Audio
{
    // Only so that "using UnityEngine.Audio;" compiles; nothing calls it.
    public class AudioMixer : Object
    {
    }
}
