// Stand-in for the plugins' generic Singleton<T> (shared by the AdMob plugin and the Google Play
// plugin): `Singleton<T>.instance` finds the live T, or makes one on a new object kept across
// scene loads.
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T found;

    /// <summary>The live T; when there is none, a new object named after T carries one.</summary>
    public static T instance
    {
        get
        {
            if (found == null) found = (T)FindObjectOfType(typeof(T));
            if (found == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                found = go.AddComponent<T>();
            }
            return found;
        }
    }

    /// <summary>Stand-in only: whether a live T exists, without making one.</summary>
    public static bool HasInstance => found != null || (T)FindObjectOfType(typeof(T)) != null;
}
