using UnityEngine;

/// <summary>
/// The aiming arrow of a challenge stage: it stays on ShotBall and points where the shot will go,
/// opposite to the drag (BallTouchManager.Rad is the drag's angle).
/// </summary>
public class ArrowRote : MonoBehaviour {

	public GameObject ShotBall;
	public BallTouchManager TouchManager;

	void Update () {
		transform.position = ShotBall.transform.position;
		transform.eulerAngles = new Vector3 (0, TouchManager.Rad + 180f, 0);
	}
}
