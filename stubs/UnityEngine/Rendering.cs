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

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor anchor;
        public float characterSize = 1f;
        public float lineSpacing = 1f;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>A camera whose screen maps linearly onto the world: the view centre is the camera's x/z (or x/y),
    /// orthographicSize world units per half screen height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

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
        public bool loop;
        public readonly List<string> played = new List<string>();

        public bool isPlaying => startedAt >= 0f && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() { startedAt = Time.time; if (clip != null) played.Add(clip.name); }
        public void Stop() => startedAt = -1f;
        public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c.name); }
    }

    /// <summary>The Java bridge: only the display density lookup is called, which answers a plain 2.0.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Get<T>(string field) => (T)System.Convert.ChangeType(2, typeof(T));
        public T GetStatic<T>(string field) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
        public T Call<T>(string method, params object[] args) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
        public void Call(string method, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
