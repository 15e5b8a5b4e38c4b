/*
 * When the saved "CPUMode" value is 1, switches this sprite to CP_SpriteId at start.
 */
using UnityEngine;

public class _2P_CP_SpriteID : MonoBehaviour {

	public int CP_SpriteId = 31;
	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetInt("CPUMode",0) == 1)gameObject.GetComponent<tk2dSprite>().spriteId = CP_SpriteId;
	}
}
