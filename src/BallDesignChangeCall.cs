/*
 * Passes this game object to the scene's WhiteButtonChangeMaster, which changes its button sprite
 * when Call runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallDesignChangeCall : MonoBehaviour
{
    WhiteButtonChangeMaster WhiteButtonChangeMaster;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once by exact object name, so Call only works after Start has run.
        WhiteButtonChangeMaster = GameObject.Find("WhiteBallChangeMaster").transform.GetComponent<WhiteButtonChangeMaster>();
    }

    public void Call()
    {
        WhiteButtonChangeMaster.ButtonSpriteChange(gameObject);
    }
}
