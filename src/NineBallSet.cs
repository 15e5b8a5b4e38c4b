/*
 * Finds a free spot for the respotted nine ball: while the collider overlaps any ball it steps 3
 * units along z on each trigger callback, and once its position is the same at two checks 0.8
 * seconds apart, it sets NineBallRules.BallGroundOKFlg.
 */
using UnityEngine;

public class NineBallSet : MonoBehaviour
{
	public NineBallRules NineBallRules;
	public bool ScanStart;
	public float ElapsedFrame;
	public Vector3 Distance;
	private Vector3 Vector3Old;

	void OnTriggerStay (Collider HitObj)
	{
		if(HitObj.gameObject.tag == "Ball"){
			//指定ベクトル移動
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 3f);
		}
		Debug.Log("NineBallRules.BallGroundOKFlg:" + NineBallRules.BallGroundOKFlg);
	}

	void Update (){
		// Vector3Old is the position at the last check, so Distance measures the whole 0.8 seconds.
		ElapsedFrame += Time.deltaTime;
		
		if (ElapsedFrame >= 0.8) {
			Distance = transform.position - Vector3Old;
			Vector3Old = transform.position;
			ElapsedFrame = 0f;
			if (Distance == new Vector3(0f,0f,0f)) {
				NineBallRules.BallGroundOKFlg = true;
			}
		}
	}

}
