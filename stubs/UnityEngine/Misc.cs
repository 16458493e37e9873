// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events): camera, rendering, audio, animation and UI keep the values set on them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class Renderer : Component
    {
        Material mat;
        /// <summary>Never null: a blank Material until one is set.</summary>
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    /// <summary>Keeps parameters and the last state played; no animation runs.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new();
        readonly Dictionary<string, bool> bools = new();
        string state;
        public float speed = 1f;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        /// <summary>A trigger is kept as a bool parameter set to true.</summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    /// <summary>Orthographic camera: orthographicSize is half the view height in world units.</summary>
    public class Camera : Behaviour
    {
        static Camera cached;
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        internal static void Forget() => cached = null;
        static bool IsMain(Camera c) => !(c is null) && !c.destroyed && c._enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera";
        public static Camera main
        {
            get
            {
                if (IsMain(cached)) return cached;
                cached = null;
                foreach (var go in World.objects)
                    foreach (var c in go.comps)
                        if (c is Camera cam && IsMain(cam)) return cached = cam;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(c.x + (v.x * 2f - 1f) * w, c.y + (v.y * 2f - 1f) * h, c.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(((p.x - c.x) / w + 1f) / 2f, ((p.y - c.y) / h + 1f) / 2f, p.z - c.z);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        /// <summary>As in Unity, a listener that throws is logged and the others still run.</summary>
        public void Invoke()
        {
            foreach (var l in listeners.ToArray())
            {
                try { l(); }
                catch (System.Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of the UI graphics: a color on a RectTransform.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>Plain stand-in: the target color is set at once.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            color = new Color(targetColor.r, targetColor.g, targetColor.b, useAlpha ? targetColor.a : color.a);
        }
        /// <summary>Plain stand-in: the alpha moves from where it stands to alpha over duration seconds of game
        /// time, its first step taken in the frame the fade starts.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = color.a; fadeTo = alpha; fadeStart = Time.time - Time.deltaTime; fadeTime = duration;
            if (!fading.Contains(this)) fading.Add(this);
            Fade();
        }
        float fadeFrom, fadeTo, fadeStart, fadeTime;
        internal static readonly System.Collections.Generic.List<Graphic> fading = new();
        /// <summary>One step of the alpha fades, as the canvas renders each frame.</summary>
        internal static void FadeAll() { foreach (var g in fading.ToArray()) g.Fade(); }
        void Fade()
        {
            float k = fadeTime > 0 ? Mathf.Clamp01((Time.time - fadeStart) / fadeTime) : 1;
            color.a = Mathf.Lerp(fadeFrom, fadeTo, k);
            if (k >= 1 || destroyed) fading.Remove(this);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : Behaviour { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
