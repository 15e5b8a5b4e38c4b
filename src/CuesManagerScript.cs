using UnityEngine;

/// <summary>
/// The cue stick of the CPU's turn. Each AICues call turns the cue around the cue ball toward the
/// shot direction (AIRoteSet when it points there), then draws it back in proportion to the force
/// (AIDistanceSet when AICuesDistance reaches it). The AI clears the flags after the shot.
/// </summary>
public class CuesManagerScript : MonoBehaviour {

	public GameObject WhiteBall;		//白球

	public float RoteSpeed = 360f;		//キューが回る速さ（度/秒）
	public float DistanceSpeed = 300f;	//キューを引く速さ（/秒）
	public float DistanceRate = 0.5f;	//力1あたりに引く距離
	public float BallDistance = 30f;	//白球からキューの先までの距離

	public bool AIRoteSet;
	public bool AIDistanceSet;
	public float AICuesDistance;
	public bool CuesRoteLogSave;

	private float RoteLog;				//回転の開始角度

	public void AICues(Vector2 Vec, float Force){
		// The cue's start angle is taken once per shot.
		if (!CuesRoteLogSave) {
			RoteLog = transform.eulerAngles.y;
			CuesRoteLogSave = true;
		}
		float targetAngle = Mathf.Atan2 (Vec.x, Vec.y) * Mathf.Rad2Deg;
		if (!AIRoteSet) {
			RoteLog = Mathf.MoveTowards (RoteLog, RoteLog + Mathf.DeltaAngle (RoteLog, targetAngle), RoteSpeed * Time.deltaTime);
			if (Mathf.Abs (Mathf.DeltaAngle (RoteLog, targetAngle)) < 0.01f) {
				RoteLog = targetAngle;
				AIRoteSet = true;
			}
		} else if (!AIDistanceSet) {
			AICuesDistance = Mathf.Min (AICuesDistance + DistanceSpeed * Time.deltaTime, Force * DistanceRate);
			if (AICuesDistance >= Force * DistanceRate) {
				AIDistanceSet = true;
			}
		}
		transform.eulerAngles = new Vector3 (0, RoteLog, 0);
		transform.position = WhiteBall.transform.position - transform.forward * (BallDistance + AICuesDistance);
	}
}
