using UnityEngine;

/// <summary>
/// Keeps this UI object over Cube on screen, shifted by tes_x and tes_y pixels.
/// </summary>
public class HudControl : MonoBehaviour {
	public Camera MainCamera;	//カメラ
	public Camera UICamera;	//カメラ
	public GameObject Cube;		//3Dキャラ
	public GameObject DummyWhiteBall;
	public float tes_x;
	public float tes_y;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = MainCamera.WorldToScreenPoint (Cube.transform.position);
		
		// Screen coordinates are used straight as world position, so this object must sit under a
		// pixel-space UI.
		this.gameObject.transform.position = new Vector3 (pos.x + tes_x, pos.y + tes_y, 0);
	}
	
	void UpdateUiLocalPosFromTargetPos(){
	}
	
}
