// Stand-in for the engine's camera, lights, renderers, materials, sound and particles
// (UnityEngine). Nothing is drawn or heard: each change a player would see or hear is a log line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// World units per screen pixel, about the camera's position.
        /// </summary>
        public const float PixelSize = 0.01f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Each screen pixel moves PixelSize world units from the screen's center, and z is simply
        /// added to the camera's z, unlike Unity, which maps the point through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position +
            new Vector3((position.x - Screen.width / 2f) * PixelSize, (position.y - Screen.height / 2f) * PixelSize, position.z);
    }

    public class Light : Behaviour
    {
        public float intensity = 1f, spotAngle = 30f;
    }

    public class Canvas : Behaviour { }
    public class AudioListener : Behaviour { }
    public class Sprite : Object { }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored here, unlike Unity, which makes a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> _known = new Dictionary<string, Shader>();
        internal static readonly List<string> Properties = new List<string>();

        /// <summary>
        /// A shader the project holds; Find knows it from then on.
        /// </summary>
        public Shader(string name)
        {
            this.name = name;
            _known[name] = this;
        }

        public static Shader Find(string name) => _known.TryGetValue(name, out var shader) ? shader : null;

        public static int PropertyToID(string name)
        {
            if (!Properties.Contains(name))
            {
                Properties.Add(name);
            }
            return Properties.IndexOf(name);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            name = shader?.name;
        }

        public void SetFloat(int nameID, float value) => _floats[Shader.Properties[nameID]] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out var value) ? value : 0f;
        public override string ToString() => name + string.Concat(_floats.Select(f => $" {f.Key}={f.Value:0.###}"));
    }

    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        [SerializeField] Material _material;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    Engine.Log(gameObject, $"{GetType().Name} of {name} {(value ? "shown" : "hidden")}");
                }
                _enabled = value;
            }
        }

        public Material material => _material ?? (_material = new Material(null) { name = name });
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays for the clip's length in real time, so a sound goes on while the game is paused.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float _end = -1f;
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying => Time.realtimeSinceStartup < _end;

        public void Play()
        {
            if (!isPlaying)
            {
                Engine.Log($"sound {clip?.name} from {name} (volume {volume:0.##}, pitch {pitch:0.##})");
            }
            // The end time ignores pitch, unlike Unity, where a pitch of 2 ends the clip in half
            // its length.
            _end = Time.realtimeSinceStartup + (clip == null ? 0f : clip.length);
        }

        public void Stop() => _end = -1f;
    }

    /// <summary>
    /// Plays for main.duration in game time; Emit counts particles, logged once per burst.
    /// </summary>
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        float _end = -1f;
        int _lastEmitFrame = -2;
        bool _live;
        public MainModule main = new MainModule { duration = 1f };
        public int maxParticles = 1000;
        public bool playOnAwake;
        public int particleCount { get; private set; }
        public bool isPlaying => Time.time < _end;

        /// <summary>
        /// Plays each time the object becomes active in a running scene, if playOnAwake is set.
        /// </summary>
        internal void Wake()
        {
            var live = !Engine.Loading && !gameObject.IsAsset && gameObject.activeInHierarchy;
            if (live && !_live && playOnAwake) Play();
            _live = live;
        }

        public void Play()
        {
            _end = Time.time + main.duration;
            // All maxParticles count as present at once, unlike Unity, which emits them over time.
            particleCount = maxParticles;
            Engine.Log($"particles {name} play ({particleCount})");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Engine.Log($"particles {name} stop");
            }
            _end = -1f;
        }

        public void Emit(int count)
        {
            // The count is not capped at maxParticles, unlike Unity.
            particleCount += count;
            if (_lastEmitFrame != Time.frameCount - 1 && _lastEmitFrame != Time.frameCount)
            {
                Engine.Log($"particles {name} emit {count}");
            }
            _lastEmitFrame = Time.frameCount;
        }
    }
}
