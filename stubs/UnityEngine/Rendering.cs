// Stand-in for UnityEngine's rendering and audio types. Nothing is drawn or heard: each type
// holds the values the scripts set and read; AudioSource records what it was asked to play;
// Camera's screen/world conversions are a plain linear mapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled = true;
        public Material material { get => mats[0]; set => mats[0] = value; }
        public Material sharedMaterial { get => mats[0]; set => mats[0] = value; }
        public Material[] materials { get => mats; set => mats = value; }
        public Material[] sharedMaterials { get => mats; set => mats = value; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f, endWidth = 1f;
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };
        public bool useWorldSpace = true;
        public void SetVertexCount(int count) { positionCount = count; }
        public int positionCount
        {
            get => points.Count;
            set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
        }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public Color startColor = Color.white;
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
        public bool loop = true;
        public bool playOnAwake = true;
        public bool isPlaying => playing;
        public int playCount;
        public void Play() { playing = true; playCount++; }
        public void Play(bool withChildren) => Play();
        public void Stop() => playing = false;
        public void Stop(bool withChildren) => Stop();
        public void Pause() => playing = false;
        public void Clear() { }
        public void Emit(int count) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public float characterSize = 1f;
        public float lineSpacing = 1f;
        public int fontSize;
        public FontStyle fontStyle;
        public Font font;
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor anchor;
        public int fontSize;
        public Vector2 pixelOffset;
        public Material material = new Material();
    }

    /// <summary>A camera whose screen maps linearly onto the world: the view centre is the camera's x/z (or x/y),
    /// orthographicSize world units per half screen height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float fieldOfView = 60f;
        public float depth;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = Color.black;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (Camera c in PlayerLoop.LiveComponents(typeof(Camera)))
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        float UnitsPerPixel => orthographicSize * 2f / Screen.height;
        bool LooksDown => Vector3.Dot(transform.forward, Vector3.down) > 0.7f;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float dx = (p.x - Screen.width / 2f) * UnitsPerPixel, dy = (p.y - Screen.height / 2f) * UnitsPerPixel;
            Vector3 c = transform.position;
            return LooksDown ? new Vector3(c.x + dx, c.y - p.z, c.z + dy) : new Vector3(c.x + dx, c.y + dy, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float dx = w.x - c.x, dy = LooksDown ? w.z - c.z : w.y - c.y, depthV = LooksDown ? c.y - w.y : w.z - c.z;
            return new Vector3(Screen.width / 2f + dx / UnitsPerPixel, Screen.height / 2f + dy / UnitsPerPixel, depthV);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }

        /// <summary>A ray from the point under the screen position along the camera's view.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f));
            return new Ray(start, LooksDown ? Vector3.down : Vector3.forward);
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    /// <summary>Holds its values and records every clip it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public readonly List<string> played = new List<string>();

        public bool isPlaying => startedAt >= 0f && clip != null && (loop || Time.time - startedAt < clip.length);
        public float time => startedAt < 0f ? 0f : Time.time - startedAt;
        public void Play() { startedAt = Time.time; if (clip != null) played.Add(clip.name); }
        public void Stop() => startedAt = -1f;
        public void Pause() => startedAt = -1f;
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) played.Add(c.name); }
    }

    /// <summary>The Java bridge: only the display density lookup is called, which answers a plain 2.0.</summary>
    public class AndroidJavaObject : System.IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Get<T>(string field) => (T)System.Convert.ChangeType(2, typeof(T));
        public T GetStatic<T>(string field) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
        public T Call<T>(string method, params object[] args) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
        public void Call(string method, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
