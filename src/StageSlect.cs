using UnityEngine;

public class StageSlect : MonoBehaviour {

    public int StageNo;

    /// <summary>
    /// Persistence lets StageNo survive scene loads.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
    }
}
