/*
 * Turns balls leaving a trigger into a score: player objects count up from 0, while an object
 * named Hole counts down, so a negative point means a ball debt. GetBall keeps the balls in
 * pocketing order, and each removal shifts them left by one. When a debt exists and a ball is
 * held, Update raises BallRelocation. OnePocketRules then sets LiquidationTrigger, and
 * MinusPointBallRelocation hands balls to BallSet one at a time.
 */
using UnityEngine;

public class PointBallGet : MonoBehaviour{
	public GameMaster GameMaster;//ゲームマスターコンストラクタ
	public GameObject[] GetBall = new GameObject[15];//ボールを入れるための箱コンストラクタ
	public GameObject[] GetBallLog = new GameObject[15];//ボールを入れるための一時的な箱コンストラクタ
	private GameObject[] RelocationBallLog = new GameObject[15];//再配置するボールを入れるための箱コンストラクタ
	public int point;//点数コンストラクタ
	public int cnt;//点数一時保存用コンストラクタ
	public bool BallGroundOKFlg;
	public bool BallRelocation;//ボール再配置スタートフラグコンストラクタ
	public bool RepaymentImpossible;//返済不可能フラグコンストラクタ
	public GameObject BallCollider;//玉当たり判定用コンストラクタ
	public bool BallSetCompletion;//玉補充設定完了フラグコンストラクタ
	public bool SetAwake;//玉補充設定完了フラグコンストラクタ
	public int GetBallLength;//戻されたボール数コンストラクタ
	private int RepaymentState;
	public bool LiquidationTrigger;
	public OnePocketRules OnePocketRules;
	public AudioClip TapSE;

	// Update is called once per frame
	void Update () {
		if(LiquidationTrigger){
			MinusPointBallRelocation();
		}else{
			// Balls counted into GetBallLength are credited to point one per frame, except on Hole
			// objects.
			if(GetBallLength > 0 && gameObject.name != "Hole"){
				point++;
				GetBallLength--;
			}
		}
		if(point < 0 && GetBall[0] != null){
			BallRelocation = true;
		}
	}
	void OnTriggerExit(Collider HitObj){//オブジェクトのコリジョンが抜けた判定
		GetPoint(HitObj.gameObject);
	}

	/// <summary>
	/// Shifts GetBall left by one to drop GetBall[0], then lowers point. With 2 or fewer players,
	/// point drops even from 0 and creates a debt; with more players, nothing changes at 0. For
	/// point 3, GetBall[1] and [2] move to [0] and [1] through GetBallLog, and point becomes 2.
	/// </summary>
	public void DownPoint(){
		if(gameObject.name != "Hole"){//自分が穴玉でない場合ポイント退避用
			if(GameMaster.PlayerNumberPeople < 3){//プレイヤーが2人以下の場合
				if(point > 0){
					while(cnt != point-1){
						GetBallLog[cnt] = GetBall[cnt+1].gameObject;
						cnt++;
					}
					GetBall = new GameObject[15];
					for(int i = cnt; i > 0; i--){
						Debug.Log(i);
						GetBall[i-1] = GetBallLog[i-1].gameObject;
						cnt--;
					}
					GetBallLog = new GameObject[15];
				}
				point--;
			}else if(point > 0){//プレイヤーが3人以上の場合
				while(cnt != point-1){
					GetBallLog[cnt] = GetBall[cnt+1].gameObject;
					cnt++;
				}
				GetBall = new GameObject[15];
				for(int i = cnt; i > 0; i--){
					Debug.Log(i);
					GetBall[i-1] = GetBallLog[i-1].gameObject;
					cnt--;
				}
				GetBallLog = new GameObject[15];
				point--;
			}

		}
	}

	public void MinusPointBallRelocation(){
		Debug.Log("GetBallLength:"+GetBallLength);
		switch(RepaymentState){
		case 0://ボール返済選択
			if(!SetAwake){
				GetBallLength = 0;
				for(int i = GetBall.Length; i > 0; i--){
					if(GetBall[i-1] != null){
						GetBallLength++;
					}
				}
				RepaymentImpossible = false;
				BallCollider.SetActive(true);
				BallCollider.GetComponent<BallSet>().RepaymentPlayerDate(this.gameObject, GetBall[0]);
				SetAwake = true;
			}else if(BallSetCompletion){
				audio.PlayOneShot(TapSE);
				RepaymentState++;
			}
			break;
		case 1:
			Debug.Log("cnt:"+cnt);
			while(cnt != GetBallLength-1){
				GetBallLog[cnt] = GetBall[cnt+1].gameObject;
				cnt++;
			}
			GetBall = new GameObject[15];
			for(int i = cnt; i > 0; i--){
				GetBall[i-1] = GetBallLog[i-1].gameObject;
				cnt--;
			}
			GetBallLog = new GameObject[15];
			point++;
			// Ends once the debt is paid or no ball remains. GetBallLength is left one below the
			// count taken in case 0, and Update then credits that many points. Otherwise case 0
			// runs again for the next ball.
			if(GetBallLength == 0 || point >= 0 || GetBall[0] == null){//ボール返済解凍
				GetBallLength--;
				BallCollider.SetActive(false);
				BallCollider.transform.position = OnePocketRules.OnePocketStartPosObj[8].transform.position;
				BallCollider.GetComponent<BallSet>().ObjectContact = false;
				BallRelocation = false;
				SetAwake = false;
				BallSetCompletion = false;
				RepaymentImpossible = false;
				LiquidationTrigger = false;//玉返済終了フラグ
				RepaymentState = 0;
			}else{
				BallSetCompletion = false;
				SetAwake = false;
				RepaymentState = 0;
			}
			break;
		}
	}

	public void GetPoint(GameObject HitObj){//得点処理
		if(HitObj.gameObject.tag == "Ball" && GameMaster.BallObj[0].gameObject.name != HitObj.gameObject.name){//ボールタグが付いているオブジェクトとの判定、白球以外の場合
			if(gameObject.name != "Hole"){
				if(point < 0){
					// While in debt, the ball fills slot -point-1 (point -1 fills GetBall[0])
					// without changing point, and a held GetBall[0] then raises BallRelocation. A
					// Hole stores at slot -point and counts down: at point 0 it fills slot 0 and
					// point becomes -1.
					int PointMinus = point*-1 - 1;
					GetBall[PointMinus] = HitObj.gameObject;
				}else{
					GetBall[point] = HitObj.gameObject;
					point++;
				}
			}else{
				int PointMinus = point*-1;
				GetBall[PointMinus] = HitObj.gameObject;
				point--;
			}
		}
	}

	public void VariableReset(){//リセットメソッド
			GetBall = new GameObject[15];//ボールを入れるための箱コンストラクタ
			GetBallLog = new GameObject[15];//ボールを入れるための一時的な箱コンストラクタ
			point = 0;//点数コンストラクタ
			cnt = 0;//点数一時保存用コンストラクタ
			BallGroundOKFlg = false;
			BallRelocation = false;//ボール再配置スタートフラグコンストラクタ
			RepaymentImpossible = false;//返済不可能フラグコンストラクタ
			BallSetCompletion = false;//玉補充設定完了フラグコンストラクタ
			SetAwake = false;//玉補充設定完了フラグコンストラクタ
			GetBallLength = 0;//戻されたボール数コンストラクタ
			LiquidationTrigger = false;
	}
}
