// Stand-in for the Unity engine, not the engine's code: rendering, animation, sound and UI
// components keep the values they are given, so the host and the tests can read them; nothing
// renders, animates or plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Color color;
        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => properties.TryGetValue(name, out object value) ? (Color)value : default;
        public void SetFloat(string name, float value) => properties[name] = value;
        public void EnableKeyword(string keyword)
        {
        }
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class TrailRenderer : Component
    {
        public Color startColor;
    }

    public class ParticleSystem : Component
    {
        Color color;
        public MainModule main => new MainModule { system = this };
        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    /// <summary>
    /// Keeps its speed and bool parameters; it plays no clips.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip
    {
        public string name;
    }

    /// <summary>
    /// No sound device: PlayOneShot records the clip.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    public class Slider : Component
    {
        float current;
        public float minValue, maxValue = 1;
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Scrollbar : Component
    {
        public float size;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.pendingScene = sceneBuildIndex;
    }
}
