/*
 * Aims a set of horizontal rays from a ball's position to judge shots on a billiard table. The
 * rays find which pocket a target ball can be sent into, whether a pocket can be reached from a
 * given ball, and which aim reaches the Target ball directly or off walls. Results are left in
 * public fields (ShotVec, Obstacle, RouteSearchHit, SearchComplete,
 * HoleSearchClose_MinimumRange_Cancel) for the caller to read. RootScan advances one sweep step
 * per call and needs ScanReset before a new sweep; the other scans finish in one call. Every scan
 * moves this transform before casting.
 */
using UnityEngine;
using System.Collections.Generic;

public class RayScan : MonoBehaviour{
	//最後にレイがヒットしたオブジェクトを保持する変数
	public GameObject Target ;
	/// <summary>
	/// These are the ray origins: index 0 is the centre ray and 1 and 2 are the side rays in the
	/// sweep scans; the pocket checks also cast 1 and 2 backward.
	/// </summary>
	public Transform[] gunObj = new Transform[3];
	/// <summary>
	/// Holds the current sweep yaw in degrees; each RootScan call adds AdditionalAngle, the value
	/// is clamped to 360, and ScanReset sets it back to 0.
	/// </summary>
	private float AngleTotal = 0;
	/// <summary>
	/// Holds one entry per ray, set to false once that ray reached the target ball, directly or
	/// after wall bounces; a ray that hits nothing keeps its old value.
	/// </summary>
	public bool[] TargetNonHit = new bool[3];
	/// <summary>
	/// Holds one entry per ray, true only when RootScan's ray went wall, wall, wall and its first
	/// wall point lay at least 150 units from the scanner.
	/// </summary>
	public bool[] WallHitSearch = new bool[3];//barの左右
	/// <summary>
	/// Sets the layers hit by the sweep and straight scans; only the third-bounce cast in RootScan
	/// ignores it.
	/// </summary>
	public LayerMask mask;
	public bool RouteSearchHit = false;
	public bool SearchComplete = false;
	/// <summary>
	/// Holds the chosen shot direction, written by RootScan and by StraightScan_EightBall when a
	/// route is found.
	/// </summary>
	public Vector3 ShotVec = Vector3.zero;
	public GameMaster GameMaster;
	public float AdditionalAngle = 1;
	/// <summary>
	/// StraightScan_EightBall sets this to false only when all three rays reach the target ball.
	/// </summary>
	public bool Obstacle = true;
	public Transform[] SetHolecheckGun = new Transform[2];
	public LayerMask SetHolecheckMask_HoleMask;
	public LayerMask SetHolecheckMask_BallMask;
	/// <summary>
	/// Collects the sweep directions that passed the two-on-target-plus-long-wall rule; RootScan
	/// draws one at random when the sweep ends.
	/// </summary>
	public List<Vector3> ForwardVec = new List<Vector3> ();
	public GameObject HoleColliderMaster;
	/// <summary>
	/// Set to true after SetHolecheck returns a pocket that passed its ray checks, and to false
	/// when it falls back to the first pocket.
	/// </summary>
	public bool HoleSearchClose_MinimumRange_Cancel = false;
	/// <summary>
	/// Marks that ShotVec was already drawn from ForwardVec, so the draw happens once and the list
	/// is emptied at the next sweep step.
	/// </summary>
	private bool Set = false;
	private float RoteTimer = 0;
	public GameObject RayScanWall;
	//スキャン状態を初期化する
	public void ScanReset(){
		//レイのアングルを0にして壁スキャンゼロ
		AngleTotal = 0f;
		//通過判定をfalseにする
		RouteSearchHit = false;
		//スキャン有効
		SearchComplete = false;
		//ヒットボール探索の完成判定を解除
		HoleSearchClose_MinimumRange_Cancel = false;
	}
	
	/// <summary>
	/// Picks a pocket for Target by casting from Target toward each pocket's check collider in
	/// SortHoleAnchor order. A pocket counts only if nothing lies within 83 units behind the side
	/// guns and both SetHolecheckGun rays hit a HoleCheckColider; it is clear when neither ray
	/// meets a Ball first. The result is a clear pocket at index 0 or 1 at once, else the first
	/// clear one, else the first reached but blocked one, else index 0. E.g. with 0 blocked and 3
	/// clear, it returns 3.
	/// </summary>
	public GameObject SetHolecheck(){
		//ポケットの当たり判定があるので有効にする
		HoleColliderMaster.SetActive (true);
		//６つのポケット当たり判定を入れる
		GameObject[] SetHolecheck = new GameObject[6];
		// The array has six slots, so SortHoleAnchor must have no more than six entries; the scan
		// loop below reads all six.
		for(int i = GameMaster.SortHoleAnchor.Length - 1; i >=0;i--){
			SetHolecheck[i] = GameMaster.SortHoleAnchor[i].transform.FindChild(GameMaster.SortHoleAnchor[i].name+"_SetHolecheck").gameObject;
		}
		//ここからポーズが変わるまでOKホール
		GameObject HitObj = null;
		//ここから下はポーズが切り替わるまでNGホール
		GameObject NomalHit = null;

		// Every cast in the loop starts from Target's position.
		this.transform.position = Target.transform.position;


		for(int i = 0; i <= SetHolecheck.Length - 1;i ++){
			Debug.Log ("for文内には入ってはいる　回数:"+i);
			bool[] pathClear = new bool[2]{true,true};
			bool Check = false;
			bool[] holeReached = new bool[2];

			this.transform.LookAt (SetHolecheck[i].transform);
			//レイをプレイヤーがいる高さに一先ず移動させる
			this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0f);

			// The pocket casts below reuse slots 0 and 1; only the boolean results are kept.
			RaycastHit[] Ray_hit = new RaycastHit[4];

			//自身の周りに他のボールやqueueが無いかを検知
			if(Physics.Raycast(gunObj[1].position,gunObj[1].forward * -1, out Ray_hit[0], 83) == true){
				continue;
			}
			if(Physics.Raycast(gunObj[2].position,gunObj[2].forward * -1, out Ray_hit[1], 83) == true){
				continue;
			}


			//二つのレイでターゲットポケットに直線で当たるかを確認
			if(Physics.Raycast(SetHolecheckGun[0].position,SetHolecheckGun[0].forward,out Ray_hit[0],Mathf.Infinity,SetHolecheckMask_HoleMask) == true){
				if(Ray_hit[0].transform.gameObject.tag == "HoleCheckColider"){
					Debug.Log ("SetHolecheckGun [0]でHoleCheckColiderにヒット");
					holeReached[0] = true;
				}
			}
			if(Physics.Raycast(SetHolecheckGun[1].position,SetHolecheckGun[1].forward,out Ray_hit[1],Mathf.Infinity,SetHolecheckMask_HoleMask) == true){
				if(Ray_hit[1].transform.gameObject.tag == "HoleCheckColider"){
					Debug.Log ("SetHolecheckGun [1]でHoleCheckColiderにヒット");
					holeReached[1] = true;
				}
			}
			//ターゲットのポールまでの間に他のポールや壁がないかを確認
			if(Physics.Raycast(SetHolecheckGun[0].position,SetHolecheckGun[0].forward,out Ray_hit[2],Mathf.Infinity,SetHolecheckMask_BallMask) == true){
				if(Ray_hit[2].transform.gameObject.tag == "Ball"){
					Debug.Log ("道中にボール有り");
					pathClear[0] = false;
				}
			}
			if(Physics.Raycast(SetHolecheckGun[1].position,SetHolecheckGun[1].forward,out Ray_hit[3],Mathf.Infinity,SetHolecheckMask_BallMask) == true){
				if(Ray_hit[3].transform.gameObject.tag == "Ball"){
					Debug.Log ("道中にボール有り");
					pathClear[1] = false;
				}
			}
			//RayHitチェック
			//NGだった場合次のポケットへ入る
			if(holeReached[0] == false || holeReached[1] == false){continue;}
			//ターゲットポケットチェック
			if (pathClear [0] == true && pathClear [1] == true) {
				Check = true;
			}

			if (Check == true) {

				//0番目と1番目の番地つまりサイドポケットが使用可能だった場合1回目で返す
				if (i == 0 || i == 1) {
					//HitObj の変数にTeget Pocketを代入
					HitObj = SetHolecheck[i];
					Debug.Log("一番良いルートが検索できたので呼び出し先にreturnで返検索す");
					//HitColliderを非表示、次の検索場所に移動するから
					HoleColliderMaster.SetActive(false);
					//探索完了
					HoleSearchClose_MinimumRange_Cancel = true;
					return HitObj;
				} else {
					//0番目、1番目以外のポケットの場合、先に最初見つけたポケットを保持
					if (HitObj == null) {
						HitObj = SetHolecheck [i];
					}
				}
			} else {
				//NomalHitが代入されていなかったらポケットを代入
				if (NomalHit == null) {
					//ポケット代入
					NomalHit = SetHolecheck [i];
				}
			}
		}

		//HitObjがObjectを持っていた場合探索完了
		if (HitObj != null) {
			Debug.Log("一番良いルートが検索できたので呼び出し先にreturnで返検索す");
			//HitColliderを非表示、次の検索場所に移動するから
			HoleColliderMaster.SetActive(false);
			//探索完了
			HoleSearchClose_MinimumRange_Cancel = true;
			return HitObj;
		}

		//通常ホールにオブジェクトが入っていた場合
		if (NomalHit != null) {
			Debug.Log("NomalSetHoleを呼び出し側に返す:" + NomalHit.name);
			//HitColliderを非表示、次の検索場所に移動するから
			HoleColliderMaster.SetActive(false);
			//探索完了
			HoleSearchClose_MinimumRange_Cancel = true;
			return NomalHit;
		}

		//第一位ホールにオブジェクトが入っていない場合呼び出し先に一番目のポケットを返す
		Debug.Log("HOLEを近い順に検知してみましたが該当するオブジェクトはありませんでした");
		//HitColliderを非表示、次の検索場所に移動するから
		HoleColliderMaster.SetActive(false);
		//オブジェクトが入っていなかったのでキャンセル
		HoleSearchClose_MinimumRange_Cancel = false;
		// The flag stays false here so the caller can tell this fallback from a real find.
		return SetHolecheck[0];
	}
	//自身周辺の捜索なのでスキャンゼロ化はしないでＸ調査を行う
	public bool ThisBallPocketInBool(GameObject Pocket, GameObject WhiteHitBall, GameObject TargetBall){
		// Reports whether the pocket can be reached from TargetBall: false if anything lies within
		// 83 units behind the side guns, otherwise true only when both SetHolecheckGun rays hit a
		// HoleCheckColider. Balls on the path are not checked, and
		// HoleSearchClose_MinimumRange_Cancel is left as it was. Every return path turns
		// HoleColliderMaster off again.
		bool Check = false;

		GameObject SetHolecheck = Pocket.transform.FindChild(Pocket.name+"_SetHolecheck").gameObject;
		HoleColliderMaster.SetActive (true);

		this.transform.position = WhiteHitBall.transform.position;
		bool[] holeReached = new bool[2];
		this.transform.LookAt (SetHolecheck.transform);
		//レイをプレイヤーがいる高さに一先ず移動させる
		this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0f);

		// The rays below start from TargetBall's position.
		this.transform.position = TargetBall.transform.position;
		this.transform.LookAt (SetHolecheck.transform);
		//レイをプレイヤーがいる高さに一先ず移動させる
		this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0f);

		RaycastHit[] Ray_hit = new RaycastHit[4];

		//自身の周りに他のボールやqueueが無いかを検知
		if(Physics.Raycast(gunObj[1].position,gunObj[1].forward * -1, out Ray_hit[0], 83) == true){
			HoleColliderMaster.SetActive(false);
			Check = false;
			return Check;
		}
		if(Physics.Raycast(gunObj[2].position,gunObj[2].forward * -1, out Ray_hit[1], 83) == true){
			HoleColliderMaster.SetActive(false);
			Check = false;
			return Check;
		}

		//二つのレイでターゲットポケットに直線で当たるかを確認
		this.transform.position = TargetBall.transform.position;
		this.transform.LookAt (SetHolecheck.transform);
		//レイをプレイヤーがいる高さに一先ず移動させる
		this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0f);


		if(Physics.Raycast(SetHolecheckGun[0].position,SetHolecheckGun[0].forward,out Ray_hit[0],Mathf.Infinity,SetHolecheckMask_HoleMask) == true){
			if(Ray_hit[0].transform.gameObject.tag == "HoleCheckColider"){
				Debug.Log ("SetHolecheckGun [0]でHoleCheckColiderにヒット");
				holeReached[0] = true;
			}
		}
		if(Physics.Raycast(SetHolecheckGun[1].position,SetHolecheckGun[1].forward,out Ray_hit[1],Mathf.Infinity,SetHolecheckMask_HoleMask) == true){
			if(Ray_hit[1].transform.gameObject.tag == "HoleCheckColider"){
				Debug.Log ("SetHolecheckGun [1]でHoleCheckColiderにヒット");
				holeReached[1] = true;
			}
		}
		//RayHitチェック
		if(holeReached[0] == false || holeReached[1] == false){Check = false;}else{Check = true;}

		//探索完了
		//HitColliderを非表示、次の検索場所に移動するから
		HoleColliderMaster.SetActive(false);
		return Check;
	}
	//パッドスキャン
	public void RootScan(GameObject Ball){

		// Runs one step of a 360-degree sweep around Ball per call, looking for Target. While
		// AngleTotal is under 360 and the search is open, it turns by AdditionalAngle; e.g.
		// AdditionalAngle 1 needs 360 calls. When the sweep ends, a random recorded direction
		// becomes ShotVec, or RouteSearchHit stays false if none was recorded. The three rays are
		// cast on every call, even after the search has completed. With Target null only the move
		// happens.
		this.transform.position = Ball.transform.position;

		if (Target != null) {
			if(AngleTotal < 360 && SearchComplete == false){
				//射角調整
				if(Set == true){
					// The pick from the previous sweep is dropped so the new sweep collects fresh
					// directions.
					ForwardVec.Clear();
					Set = false;
				}
				// RayScanWall stays active for the whole sweep and is turned off only when the
				// sweep ends with nothing found.
				if(RayScanWall.activeInHierarchy == false){
					RayScanWall.SetActive(true);
				}
				//初めて入るときに壁スキャン射角をゼロにしているので回転して壁の方を向いてRayを吹く
				AngleTotal += AdditionalAngle;
				//360で到達したら切る
				AngleTotal = Mathf.Clamp (AngleTotal, 0f, 360f);
				//壁スキャン射角に変化があればRayを回転させ壁の方向を向かせる
				this.transform.eulerAngles = new Vector3 (0, AngleTotal, 0f);
			}else if (ForwardVec.Count != 0 && ForwardVec [0] != Vector3.zero) {
				// Only the first entry is tested for zero; because Set stays true until the next
				// sweep step, the draw happens once.
				if(Set == false){
					ShotVec = ForwardVec[Random.Range(0,ForwardVec.Count)];
					Set = true;
				}
				SearchComplete = true;
				RouteSearchHit = true;
			} else {
				// With no usable direction the search ends with RouteSearchHit false.
				RayScanWall.SetActive(false);
				RouteSearchHit = false;
				SearchComplete = true;
			}

			//中央レイの直線判定
			RaycastHit hit;
			// The centre ray follows up to two wall bounces, reflecting the incoming direction
			// about each hit normal. TargetNonHit[0] becomes false if Target is hit directly,
			// after one wall or after two walls; any other outcome sets it true.
			if (Physics.Raycast(gunObj [0].position, gunObj [0].forward, out hit, Mathf.Infinity, mask) == true) {
				RaycastHit hit2;
				RaycastHit hit3;
				Vector3 incomingDir = hit.point - gunObj [0].position;
				Vector3 bounceDir = Vector3.Reflect (incomingDir, hit.normal);
				Debug.DrawLine(gunObj [0].position,hit.point,Color.red);
				if (hit.transform.gameObject.tag == "Wall" && Physics.Raycast (hit.point, bounceDir, out hit2, Mathf.Infinity, mask) == true) {
					Vector3 secondBounceDir = Vector3.Reflect (bounceDir, hit2.normal);
					// The third cast has no layer mask, so it can stop on objects the first two
					// casts ignore.
					if (hit2.transform.gameObject.tag == "Wall" && Physics.Raycast (hit2.point, secondBounceDir, out hit3, Mathf.Infinity) == true) {
						// The distance is measured from the scanner, placed at Ball, to the first
						// wall point.
						if (Vector3.Distance (this.transform.position, hit.point) >= 150) {
							WallHitSearch [0] = true;
						} else {
							WallHitSearch [0] = false;
						}
						if (hit3.transform.gameObject.tag == "Wall") {
							if (Vector3.Distance (this.transform.position, hit.point) >= 150) {
								WallHitSearch [0] = true;
							} else {
								WallHitSearch [0] = false;
							}
							TargetNonHit [0] = true;
						} else if (hit3.transform.gameObject == Target) {
							WallHitSearch [0] = false;
							TargetNonHit [0] = false;
						} else {
							//当たっていてもターゲットでなければ当たってはいない、にはならないがそんな細かいのは好感度上げた方がいいと思う
							WallHitSearch [0] = false;
							TargetNonHit [0] = true;
							Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
						}
						Debug.DrawRay (hit2.point, secondBounceDir, Color.cyan);
					} else if (hit2.transform.gameObject == Target) {
						WallHitSearch [0] = false;
						TargetNonHit [0] = false;
					} else {
						//当たっていてもターゲットでなければ当たってはいない、にはならないがそんな細かいのは好感度上げた方がいいと思う
						WallHitSearch [0] = false;
						TargetNonHit [0] = true;
						Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
					}
					Debug.Log ("HitObjName:" + hit2.transform.gameObject.name);
					Debug.DrawRay (hit.point, bounceDir, Color.green);
				} else if (hit.transform.gameObject == Target) {
					WallHitSearch [0] = false;
					TargetNonHit [0] = false;
					Debug.Log("ターゲットにヒット");
				} else {
					WallHitSearch [0] = false;
					TargetNonHit [0] = true;
					Debug.Log("他のボールに当ってしまっているぞ！！");
				}
			}
			RaycastHit hit4;
			// Side ray 1 runs the same chain as the centre ray and writes slot 1.
			if (Physics.Raycast (gunObj [1].position, gunObj [1].forward, out hit4, Mathf.Infinity, mask) == true) {
				RaycastHit hit5;
				RaycastHit hit6;
				Vector3 incomingDir = hit4.point - gunObj [1].position;
				Vector3 bounceDir = Vector3.Reflect (incomingDir, hit4.normal);
				Debug.DrawLine(gunObj [1].position,hit4.point,Color.red);
				if (hit4.transform.gameObject.tag == "Wall" && Physics.Raycast (hit4.point, bounceDir, out hit5, Mathf.Infinity,mask) == true) {
					Vector3 secondBounceDir = Vector3.Reflect (bounceDir, hit5.normal);
					if (hit5.transform.gameObject.tag == "Wall" && Physics.Raycast (hit5.point, secondBounceDir, out hit6, Mathf.Infinity) == true) {
						if (Vector3.Distance (this.transform.position, hit4.point) >= 150) {
							WallHitSearch [1] = true;
						} else {
							WallHitSearch [1] = false;
						}
						if (hit6.transform.gameObject.tag == "Wall") {
							if (Vector3.Distance (this.transform.position, hit4.point) >= 150) {
								WallHitSearch [1] = true;
							} else {
								WallHitSearch [1] = false;
							}
							TargetNonHit [1] = true;
						} else if (hit6.transform.gameObject == Target) {
							WallHitSearch [1] = false;
							TargetNonHit [1] = false;
						} else {
							//当たっていてもターゲットでなければ当たってはいない、にはならないがそんな細かいのは好感度上げた方がいいと思う
							WallHitSearch [1] = false;
							TargetNonHit [1] = true;
							Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
						}
						Debug.DrawRay (hit5.point, secondBounceDir, Color.cyan);
					} else if (hit5.transform.gameObject == Target) {
						WallHitSearch [1] = false;
						TargetNonHit [1] = false;
					} else {
						//当たっていてもターゲットでなければ当たってはいない、にはならないがそんな細かいのは好感度上げた方がいいと思う
						WallHitSearch [1] = false;
						TargetNonHit [1] = true;
						Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
					}
					Debug.Log ("HitObjName:" + hit5.transform.gameObject.name);
					Debug.DrawRay (hit4.point, bounceDir, Color.green);
				} else if (hit4.transform.gameObject == Target) {
					WallHitSearch [1] = false;
					TargetNonHit [1] = false;
					Debug.Log("ターゲットにヒット");
				} else {
					WallHitSearch [1] = false;
					TargetNonHit [1] = true;
					Debug.Log("他のボールに当ってしまっているぞ！！");
				}
			}
			RaycastHit hit7;
			// Side ray 2 runs the same chain and writes slot 2.
			if (Physics.Raycast (gunObj [2].position, gunObj [2].forward, out hit7, Mathf.Infinity,mask) == true) {
				RaycastHit hit8;
				RaycastHit hit9;
				Vector3 incomingDir = hit7.point - gunObj [2].position;
				Vector3 bounceDir = Vector3.Reflect (incomingDir, hit7.normal);
				Debug.DrawLine(gunObj [2].position,hit7.point,Color.red);
				if (hit7.transform.gameObject.tag == "Wall" && Physics.Raycast (hit7.point, bounceDir, out hit8, Mathf.Infinity,mask) == true) {
					Vector3 secondBounceDir = Vector3.Reflect (bounceDir, hit8.normal);
					if (hit8.transform.gameObject.tag == "Wall" && Physics.Raycast (hit8.point, secondBounceDir, out hit9, Mathf.Infinity) == true) {
						if (Vector3.Distance (this.transform.position, hit7.point) >= 150) {
							WallHitSearch [2] = true;
						} else {
							WallHitSearch [2] = false;
						}
						if (hit9.transform.gameObject.tag == "Wall") {
							if (Vector3.Distance (this.transform.position, hit7.point) >= 150) {
								WallHitSearch [2] = true;
							} else {
								WallHitSearch [2] = false;
							}
							TargetNonHit [2] = true;
						} else if (hit9.transform.gameObject == Target) {
							WallHitSearch [2] = false;
							TargetNonHit [2] = false;
						} else {
							//当たっていてもターゲットでなければ当たってはいない、にはならないがそんな細かいのは好感度上げた方がいいと思う
							WallHitSearch [2] = false;
							TargetNonHit [2] = true;
							Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
						}
						Debug.DrawRay (hit8.point, secondBounceDir, Color.cyan);
					} else if (hit8.transform.gameObject == Target) {
						WallHitSearch [2] = false;
						TargetNonHit [2] = false;
					} else {
						//当たっていてもターゲットでなければ当たってはいない、にはならないがそんな細かいのは好感度上げた方がいいと思う
						WallHitSearch [2] = false;
						TargetNonHit [2] = true;
						Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
					}
					Debug.Log ("HitObjName:" + hit8.transform.gameObject.name);
					Debug.DrawRay (hit7.point, bounceDir, Color.green);
				} else if (hit7.transform.gameObject == Target) {
					WallHitSearch [2] = false;
					TargetNonHit [2] = false;
					Debug.Log("ターゲットにヒット");
				} else {
					WallHitSearch [2] = false;
					TargetNonHit [2] = true;
					Debug.Log("他のボールに当ってしまっているぞ！！");
				}
			}

			// A direction is recorded when two rays reach Target and the third bounces off three
			// walls with its first wall at least 150 away; e.g. rays 0 and 1 on Target and ray 2
			// meeting walls from 200 units adds the current forward.
			if(TargetNonHit[0] == false && TargetNonHit[1] == false && WallHitSearch[2] == true){
				ForwardVec.Add (this.transform.forward);
			}else if(TargetNonHit[0] == false && WallHitSearch[1] == true && TargetNonHit[2] == false){
				ForwardVec.Add (this.transform.forward);
			}else if(WallHitSearch[0] == true && TargetNonHit[1] == false && TargetNonHit[2] == false){
				ForwardVec.Add (this.transform.forward);
			}
			// When all three rays are on Target the search ends at once with the current forward
			// and the other candidates are dropped, even in the middle of a sweep.
			if(TargetNonHit[0] == false && TargetNonHit[1] == false && TargetNonHit[2] == false){
				ForwardVec.Clear();
				ShotVec = this.transform.forward;
				SearchComplete = true;
				RouteSearchHit = true;
			}
		}
	}

	//ScanCtrのリミットオブジェクトのレイヤーを変更してから行うこと
	//この機能を使用していい呼び出し先 NomalSetTarget,EightBallMode
	public void StraightScan_EightBall(GameObject Ball,GameObject TargetBall){

		// Aims from Ball straight at TargetBall and checks the three rays, each allowed at most
		// one wall bounce, where RootScan allows two. Obstacle becomes false and ShotVec takes the
		// aim only when all three rays reach TargetBall; the Target field is not used here.
		this.transform.position = Ball.transform.position;

		this.transform.LookAt (TargetBall.transform);
		//レイをプレイヤーがいる高さに一先ず移動させる
		this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0f);


		//中央レイの直線判定
		RaycastHit hit;
		if (Physics.Raycast (gunObj [0].position, gunObj [0].forward, out hit, Mathf.Infinity,mask) == true) {
			RaycastHit hit2;
			Vector3 incomingDir = hit.point - gunObj [0].position;
			Vector3 bounceDir = Vector3.Reflect (incomingDir, hit.normal);
			Debug.DrawLine(gunObj [0].position,hit.point,Color.red);
			// With one bounce only, the reflected cast must hit TargetBall itself.
			if (hit.transform.gameObject.tag == "Wall" && Physics.Raycast (hit.point, bounceDir, out hit2, Mathf.Infinity,mask) == true) {
				if (hit2.transform.gameObject == TargetBall) {
					TargetNonHit [0] = false;
				} else {
					TargetNonHit [0] = true;
					Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
				}
				Debug.Log ("HitObjName:" + hit2.transform.gameObject.name);
				Debug.DrawRay (hit.point, bounceDir, Color.green);
			} else if (hit.transform.gameObject == TargetBall) {
				TargetNonHit [0] = false;
			} else {
				TargetNonHit [0] = true;
			}
		}
		RaycastHit hit4;
		if (Physics.Raycast (gunObj [1].position, gunObj [1].forward, out hit4, Mathf.Infinity,mask) == true) {
			RaycastHit hit5;
			Vector3 incomingDir = hit4.point - gunObj [1].position;
			Vector3 bounceDir = Vector3.Reflect (incomingDir, hit4.normal);
			Debug.DrawLine(gunObj [1].position,hit4.point,Color.red);
			if (hit4.transform.gameObject.tag == "Wall" && Physics.Raycast (hit4.point, bounceDir, out hit5, Mathf.Infinity,mask) == true) {
				if (hit5.transform.gameObject == TargetBall) {
					TargetNonHit [1] = false;
				} else {
					TargetNonHit [1] = true;
					Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
				}
				Debug.Log ("HitObjName:" + hit5.transform.gameObject.name);
				Debug.DrawRay (hit4.point, bounceDir, Color.green);
			} else if (hit4.transform.gameObject == TargetBall) {
				TargetNonHit [1] = false;
			} else {
				TargetNonHit [1] = true;
				Debug.Log("他のボールに当ってしまっているぞ！！");
			}
		}
		RaycastHit hit6;
		if (Physics.Raycast (gunObj [2].position, gunObj [2].forward, out hit6, Mathf.Infinity,mask) == true) {
			RaycastHit hit7;
			Vector3 incomingDir = hit6.point - gunObj [2].position;
			Vector3 bounceDir = Vector3.Reflect (incomingDir, hit6.normal);
			Debug.DrawLine(gunObj [2].position,hit6.point,Color.red);
			if (hit6.transform.gameObject.tag == "Wall" && Physics.Raycast (hit6.point, bounceDir, out hit7, Mathf.Infinity,mask) == true) {
				if (hit7.transform.gameObject == TargetBall) {
					TargetNonHit [2] = false;
				} else {
					TargetNonHit [2] = true;
					Debug.Log ("詳細なオブジェクト情報は取ってませんが違うオブジェクトです");
				}
				Debug.Log ("HitObjName:" + hit7.transform.gameObject.name);
				Debug.DrawRay (hit6.point, bounceDir, Color.green);
			} else if (hit6.transform.gameObject == TargetBall) {
				TargetNonHit [2] = false;
			} else {
				TargetNonHit [2] = true;
			}
		}
		//３レイがターゲットに通っているかを確認
		if(TargetNonHit[0] == false && TargetNonHit[1] == false && TargetNonHit[2] == false){
			Obstacle = false;
			ShotVec = this.transform.forward;
		}else{
			Obstacle = true;
		}
	}
}
