using UnityEngine;

public class ShotColliderPos : MonoBehaviour {
	public GameObject ShotBall;//ショットするボールのオブジェクトコンストラクタ
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the shot collider on the ball each frame.
		this.transform.position = ShotBall.transform.position;
	}
}
