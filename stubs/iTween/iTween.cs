// Stand-in for iTween: each call adds a tween component to the GameObject that moves the named
// values (position, scale, rotation, colour, or a plain value) from where they are to the target
// over "time" seconds as frames pass, with the eased curve named by "easetype"; "onupdate" gets
// each value and "oncomplete" is sent by message at the end, to their targets (default: the object).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens by adding one of these components per call. Launch lower-cases the keys and reads time
/// (default 1 s), delay, easetype (default easeOutExpo) and islocal. Begin takes the start values
/// once the delay has passed, and Update applies the eased progress each frame until it reaches 1,
/// then removes the component and sends oncomplete. Unlike iTween, a new tween here does not stop
/// one already running on the same object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeOutBack, easeInOutBack, easeOutBounce, easeOutElastic }

    enum Kind { Move, Scale, Rotate, Color, Value, ShakeRotation }

    Kind kind;
    Hashtable args;
    float duration, delay, elapsed;
    EaseType ease;
    bool local;
    Vector3 fromV, toV;
    Color fromC, toC;
    object fromValue, toValue;
    bool begun;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        // An odd last argument is dropped here, while iTween itself logs an error and returns
        // null.
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);
    public static void ColorTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Color);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Value);
    public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, args, Kind.ShakeRotation);

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        var clean = new Hashtable();
        foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = clean;
        t.duration = clean.ContainsKey("time") ? Convert.ToSingle(clean["time"]) : 1f;
        t.delay = clean.ContainsKey("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
        t.ease = clean["easetype"] is EaseType e2 ? e2 : clean["easetype"] is string s ? (EaseType)Enum.Parse(typeof(EaseType), s, true) : EaseType.easeOutExpo;
        t.local = clean["islocal"] is bool b && b;
    }

    float Num(string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;

    Vector3 Target(Vector3 current, string vectorKey)
    {
        Vector3 v = args[vectorKey] is Vector3 given ? given : current;
        return new Vector3(Num("x", v.x), Num("y", v.y), Num("z", v.z));
    }

    void Begin()
    {
        begun = true;
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                fromV = local ? t.localPosition : t.position;
                toV = Target(fromV, "position");
                break;
            case Kind.Scale:
                fromV = t.localScale;
                toV = Target(fromV, "scale");
                break;
            case Kind.Rotate:
                fromV = local ? t.localEulerAngles : t.eulerAngles;
                toV = Target(fromV, "rotation");
                toV = fromV + new Vector3(Mathf.DeltaAngle(fromV.x, toV.x), Mathf.DeltaAngle(fromV.y, toV.y), Mathf.DeltaAngle(fromV.z, toV.z));
                break;
            case Kind.ShakeRotation:
                fromV = t.localEulerAngles;
                toV = new Vector3(Num("x", 0f), Num("y", 0f), Num("z", 0f));
                break;
            case Kind.Color:
                fromC = GetColor();
                Color c = args["color"] is Color given ? given : fromC;
                toC = new Color(Num("r", c.r), Num("g", c.g), Num("b", c.b), Num("a", c.a));
                break;
            case Kind.Value:
                fromValue = args["from"];
                toValue = args["to"];
                break;
        }
    }

    Color GetColor()
    {
        // The tk2d sprite and the TextMesh are looked for first here, but iTween itself checks for
        // neither and goes by GUITexture, GUIText, renderer material or light.
        if (GetComponent<tk2dBaseSprite>() is tk2dBaseSprite s) return s.color;
        if (GetComponent<TextMesh>() is TextMesh m) return m.color;
        if (GetComponent<GUIText>() is GUIText g) return g.color;
        if (GetComponent<Renderer>() is Renderer r) return r.material.color;
        return Color.white;
    }

    void SetColor(Color c)
    {
        if (GetComponent<tk2dBaseSprite>() is tk2dBaseSprite s) s.color = c;
        else if (GetComponent<TextMesh>() is TextMesh m) m.color = c;
        else if (GetComponent<GUIText>() is GUIText g) g.color = c;
        else if (GetComponent<Renderer>() is Renderer r) r.material.color = c;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) Begin();
        float p = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
        Apply(p);
        if (p < 1f) return;
        Destroy(this);
        if (args["oncomplete"] is string done)
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(done, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    void Apply(float p)
    {
        float e = Ease(ease, p);
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                Vector3 pos = fromV + (toV - fromV) * e;
                if (local) t.localPosition = pos; else t.position = pos;
                break;
            case Kind.Scale:
                t.localScale = fromV + (toV - fromV) * e;
                break;
            case Kind.Rotate:
                Vector3 rot = fromV + (toV - fromV) * e;
                if (local) t.localEulerAngles = rot; else t.eulerAngles = rot;
                break;
            case Kind.ShakeRotation:
                // A shake that dies away and ends where it began.
                float amount = 1f - p;
                t.localEulerAngles = p >= 1f ? fromV : fromV + toV * (amount * (UnityEngine.Random.value * 2f - 1f));
                break;
            case Kind.Color:
                Color c = new Color(fromC.r + (toC.r - fromC.r) * e, fromC.g + (toC.g - fromC.g) * e,
                    fromC.b + (toC.b - fromC.b) * e, fromC.a + (toC.a - fromC.a) * e);
                SetColor(c);
                break;
            case Kind.Value:
                object value = Interpolate(fromValue, toValue, e);
                if (args["onupdate"] is string update)
                    (args["onupdatetarget"] as GameObject ?? gameObject).SendMessage(update, value, SendMessageOptions.DontRequireReceiver);
                break;
        }
    }

    static object Interpolate(object from, object to, float e)
    {
        if (from is Vector3 a && to is Vector3 b) return a + (b - a) * e;
        if (from is Color ca && to is Color cb) return new Color(ca.r + (cb.r - ca.r) * e, ca.g + (cb.g - ca.g) * e, ca.b + (cb.b - ca.b) * e, ca.a + (cb.a - ca.a) * e);
        float f = Convert.ToSingle(from), t = Convert.ToSingle(to);
        return f + (t - f) * e;
    }

    /// <summary>The eased progress for a linear progress p from 0 to 1.</summary>
    static float Ease(EaseType type, float p)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.linear: return p;
            case EaseType.easeInQuad: return p * p;
            case EaseType.easeOutQuad: return -p * (p - 2f);
            case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : -1f + (4f - 2f * p) * p;
            case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
            case EaseType.easeOutBack: { float q = p - 1f; return q * q * ((s + 1f) * q + s) + 1f; }
            case EaseType.easeInOutBack:
            {
                float s2 = s * 1.525f, q = p * 2f;
                if (q < 1f) return 0.5f * (q * q * ((s2 + 1f) * q - s2));
                q -= 2f;
                return 0.5f * (q * q * ((s2 + 1f) * q + s2) + 2f);
            }
            case EaseType.easeOutBounce:
                if (p < 1f / 2.75f) return 7.5625f * p * p;
                if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            case EaseType.easeOutElastic:
                if (p <= 0f || p >= 1f) return p;
                return Mathf.Pow(2f, -10f * p) * Mathf.Sin((p - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
            default: return p;
        }
    }
}
