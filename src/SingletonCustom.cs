using UnityEngine;

/// <summary>
/// SingletonMonoBehaviour under the name the shared scripts use.
/// </summary>
public class SingletonCustom<T> : SingletonMonoBehaviour<T>
    where T : MonoBehaviour
{
}
