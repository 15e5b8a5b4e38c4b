/*
 * Tracks the object's direction of motion between frames. On hitting a Wall-tagged object it adds
 * a force built from its velocity, flipping one axis sign according to the direction's quadrant
 * and to whether x or z is larger.
 */
using UnityEngine;

public class RifrecTest : MonoBehaviour {
	public Vector3 VecLog;
	public Vector3[] PosLog = new Vector3[2];
	public GameMaster GameMaster;
	private Vector3 dir;
	public BallTouchManager BallTouchManager;
	// Use this for initialization
	void Start () {

	}
	void Update () {
		Debug.Log(VecLog);
		// The i=1 step copies the old PosLog[1] before the i=2 step overwrites it, so the order of
		// the two steps matters.
		for(int i = 1; i <= 2; i++){
			PosLog[i-1] = i == 1 ? PosLog[1] : this.transform.position;
		}
		// PosLog[0] keeps the last frame's position and PosLog[1] this frame's, so VecLog is the
		// direction of motion.
		VecLog = Vector3.Normalize(PosLog[1] - PosLog[0]);
	}
	/// <summary>
	/// If the object did not move, Normalize returns a zero vector and no quadrant matches, so no
	/// force is added; the same happens when x or z is exactly 0.
	/// </summary>
	void OnCollisionEnter (Collision WallObj){//反射処理
		if(VecLog.x > 0 && VecLog.z > 0){
			Debug.Log("第1象限");
			if(WallObj.gameObject.tag == "Wall"){
				Debug.Log("hit");
				if(VecLog.x > VecLog.z){
					rigidbody.AddForce(rigidbody.velocity.x * this.transform.forward.x, 0, rigidbody.velocity.z * -this.transform.forward.z);
				}else if(VecLog.x <= VecLog.z){
					rigidbody.AddForce(rigidbody.velocity.x * -this.transform.forward.x, 0, rigidbody.velocity.z * this.transform.forward.z);
				}
			}
		}else if(VecLog.x < 0 && VecLog.z > 0){
			Debug.Log("第2象限");
			if(WallObj.gameObject.tag == "Wall"){
				if(VecLog.x*-1 > VecLog.z){
					rigidbody.AddForce(rigidbody.velocity.x * -this.transform.forward.x, 0, rigidbody.velocity.z * this.transform.forward.z);
				}else if(VecLog.x*-1 <= VecLog.z){
					rigidbody.AddForce(rigidbody.velocity.x * this.transform.forward.x, 0, rigidbody.velocity.z * -this.transform.forward.z);
				}
			}
		}else if(VecLog.x < 0 && VecLog.z < 0){
			// Quadrants 3 and 4 use world Vector3.forward, whose x is 0, so the force has no x
			// part; in quadrant 3 with |x| > |z|, the force is (0, 0, -velocity.z).
			Debug.Log("第3象限");
			if(WallObj.gameObject.tag == "Wall"){
				if(VecLog.x*-1 > VecLog.z*-1){
					rigidbody.AddForce(rigidbody.velocity.x * Vector3.forward.x, 0, rigidbody.velocity.z * -Vector3.forward.z);
				}else if(VecLog.x*-1 <= VecLog.z*-1){
					rigidbody.AddForce(rigidbody.velocity.x * -Vector3.forward.x, 0, rigidbody.velocity.z * Vector3.forward.z);
				}
			}
		}else if(VecLog.x > 0 && VecLog.z < 0){
			Debug.Log("第4象限");
			if(WallObj.gameObject.tag == "Wall"){
				if(VecLog.x > VecLog.z*-1){
					rigidbody.AddForce(rigidbody.velocity.x * -Vector3.forward.x, 0, rigidbody.velocity.z * Vector3.forward.z);
				}else if(VecLog.x <= VecLog.z*-1){
					rigidbody.AddForce(rigidbody.velocity.x * Vector3.forward.x, 0, rigidbody.velocity.z * -Vector3.forward.z);
				}
			}
		}
	}
}
