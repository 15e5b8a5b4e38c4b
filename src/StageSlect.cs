using UnityEngine;

public class StageSlect : MonoBehaviour {

    public int StageNo;
    static StageSlect kept;

    /// <summary>
    /// Persistence lets StageNo survive scene loads; a copy from a later load of the scene gives
    /// way to the one already kept.
    /// </summary>
    void Start()
    {
        if (kept != null && kept != this) { Destroy(transform.gameObject); return; }
        kept = this;
        DontDestroyOnLoad(transform.gameObject);
    }
}
