/*
 * Instance finds the first scene object of type T on first access and caches it. While no such
 * object exists it returns null and searches again on the next access.
 */
using UnityEngine;

/// <summary>
/// シングルトンclass
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour
    where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// インスタンスかするプロパティ.
    /// シーン上に存在してない時はシーンから検索し setするぜ.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }
}
