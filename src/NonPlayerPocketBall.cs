/*
 * Keeps balls that leave this trigger as a debt. Each non-cue ball that exits is stored in GetBall
 * at index -point, and point drops by one. Update sets BallRelocation while the debt holds balls.
 * LiquidationTrigger runs repayment: it hands GetBall[0] to BallSet through BallCollider, waits
 * for BallSetCompletion, then drops that entry and raises point. Rounds repeat until point is
 * non-negative or no balls remain.
 */
using UnityEngine;

public class NonPlayerPocketBall : MonoBehaviour
{
	public GameMaster GameMaster;
	public int point;
	public int cnt;
	public bool BallRelocation;
	public GameObject[] GetBall = new GameObject[15];
	public GameObject[] GetBallLog = new GameObject[15];
	//<追記部分>
	private GameObject[] RelocationBallLog = new GameObject[15];
	public bool RepaymentImpossible;
	public GameObject BallCollider;
	public bool BallSetCompletion;
	public bool SetAwake;
	public int GetBallLength;
	private int RepaymentState;
	public bool LiquidationTrigger;
	//</追記部分>
	public OnePocketRules OnePocketRules;
	public AudioClip TapSE;
	
	void Update ()
	{
		if(LiquidationTrigger){
			MinusPointBallRelocation();
		}
		if(point<0 && GetBall[0]!=null){
			BallRelocation = true;
		}
	}
	
	
	void OnTriggerExit (Collider HitObj)
	{
		GetPoint(HitObj.gameObject);
	}
	
	public void MinusPointBallRelocation()
	{
		//個数を数える
		Debug.Log("GetBallLength:" + GetBallLength);
		switch(RepaymentState){
			case 0:
			if(!SetAwake)
			{
				GetBallLength = 0;
				for(int i=GetBall.Length; i>0; i--){
					if(GetBall[i-1]!=null){
						GetBallLength ++;
					}
				}
				
				RepaymentImpossible = false;
				BallCollider.SetActive(true);
				BallCollider.GetComponent<BallSet>().RepaymentPlayerDate(this.gameObject, GetBall[0]);
				SetAwake = true;
				// ボールカラムSE
			} else if( BallSetCompletion) {
				audio.PlayOneShot (TapSE);
				RepaymentState++;
			}
			break;
			
			case 1:
				Debug.Log("cnt:" + cnt);
				// Shifts the stored balls down one place through GetBallLog; e.g. with point -2
				// and balls A and B, B moves to index 0, point becomes -1 and another round
				// starts, and the next round ends with point 0.
				while(cnt != GetBallLength-1)
				{
					GetBallLog[cnt] = GetBall[cnt+1].gameObject;
					cnt++;
				}
				
				GetBall = new GameObject[15];
				for(int i=cnt; i>0; i--){
					GetBall[i-1] = GetBallLog[i-1].gameObject;
					cnt--;
				}
				GetBallLog = new GameObject[15];
				
				point++;
				
				if(GetBallLength == 0 || point >= 0 || GetBall[0] == null)
				{
					GetBallLength--;
					BallCollider.SetActive(false);
					BallCollider.transform.position = OnePocketRules.OnePocketStartPosObj[8].transform.position;
					BallCollider.GetComponent<BallSet>().ObjectContact = false;
					BallRelocation = false;
					SetAwake = false;
					BallSetCompletion = false;
					RepaymentImpossible = false;
					LiquidationTrigger = false;	
					RepaymentState = 0;
				}else{
					BallSetCompletion = false;
					SetAwake = false;
					RepaymentState = 0;
				}
				
				break;
		}
	}
	
	public void GetPoint(GameObject HitObj)//当たり判定取ってくるやつ
	{
		if(HitObj.gameObject.tag == "Ball" && GameMaster.BallObj[0].gameObject.name != HitObj.gameObject.name){
			// point is zero or negative, so its negation is the next free index: at point 0 the
			// ball goes to index 0 and point becomes -1.
			int PointToArray = point*-1;
			GetBall[PointToArray] = HitObj.gameObject;
			point--;
		}
	}	
}
