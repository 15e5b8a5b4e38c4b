using UnityEngine;

/// <summary>
/// The one-pocket placer collider ("BallCollider"). While it touches a ball (ObjectContact) it
/// slides along z, and once it has stayed still for SettleTime the spot is free. In
/// InstallationMode 0 it then tells OnePocketRules (BallGroundOKFlg); in mode 1, started by
/// RepaymentPlayerDate, it puts the repaid ball on the spot and sets the requester's
/// BallSetCompletion.
/// </summary>
public class BallSet : MonoBehaviour {

	public OnePocketRules OnePocketRules;

	public bool ObjectContact;		//ボールに触れているか

	public int InstallationMode;	//0:ルールの配置 1:返済ボールの配置

	public float SettleTime = 0.8f;	//止まってから空きとみなすまでの時間

	private GameObject Requester;
	private GameObject RepaymentBall;
	private float ElapsedTime;
	private Vector3 PosLog;

	/// <summary>
	/// 返済するボールを配置する
	/// </summary>
	public void RepaymentPlayerDate(GameObject _requester, GameObject _ball){
		Requester = _requester;
		RepaymentBall = _ball;
		InstallationMode = 1;
		ElapsedTime = 0f;
	}

	void OnTriggerStay (Collider HitObj){
		if (HitObj.gameObject.tag == "Ball" && HitObj.gameObject != RepaymentBall) {
			ObjectContact = true;
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 3f);
		}
	}

	void OnTriggerExit (Collider HitObj){
		if (HitObj.gameObject.tag == "Ball") {
			ObjectContact = false;
		}
	}

	void Update () {
		// Any move restarts the wait, so the spot counts as free only after the collider rests.
		if (transform.position != PosLog) {
			PosLog = transform.position;
			ElapsedTime = 0f;
			return;
		}
		ElapsedTime += Time.deltaTime;
		if (ElapsedTime < SettleTime || ObjectContact) {
			return;
		}
		if (InstallationMode == 0) {
			OnePocketRules.BallGroundOKFlg = true;
		} else if (RepaymentBall != null) {
			RepaymentBall.SetActive (true);
			BallManager ballManager = RepaymentBall.GetComponent<BallManager> ();
			ballManager.StopBall = true;
			ballManager.LifeFlg = true;
			OnePocketRules.GameMaster.NotLifeObjNumberLog--;
			RepaymentBall.rigidbody.velocity = Vector3.zero;
			RepaymentBall.transform.position = transform.position;
			RepaymentBall.transform.rotation = Quaternion.Euler (270, 180, 0);
			RepaymentBall = null;
			PointBallGet pointBallGet = Requester.GetComponent<PointBallGet> ();
			if (pointBallGet != null) {
				pointBallGet.BallSetCompletion = true;
			} else {
				Requester.GetComponent<NonPlayerPocketBall> ().BallSetCompletion = true;
			}
		}
	}
}
