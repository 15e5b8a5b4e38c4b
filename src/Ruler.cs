using UnityEngine;
using System.Collections.Generic;

public class Ruler : MonoBehaviour
{

    /// <summary>
    /// Count of balls in hand.
    /// </summary>
    public int haveBall;    //手持ちボール数

    public bool redBallNumberSpecified;
    public int redBallNumber;

    public bool haveBlackBall;  //黒を持っているか
    public bool PositionReset;  //クリスタルアローの抽選位置をリセットする

	
	/// <summary>
	/// Selects which result condition applies to this stage.
	/// </summary>
	public Ruler.JudgeType judgeType;   //リザルト条件
	

    public bool EnableJump;             //ポケット横台詞発動
	
	/// <summary>
	/// Balls in the required order for BallInOrder.
	/// </summary>
	public List<GameObject> OrderBall = new List<GameObject>(); //順番条件のボールリスト
	
	[System.Serializable]
	public enum JudgeType
	{
		Over,	    //超えたらOK
		Just,	    //指定のポケットに入らなきゃダメ
		Nohit,	    //的に当たったらダメ
		InArea,	    //指定ポケット位置に通過させたらOK
		SelectPoketIn,	    //指定ポケット位置に入れたらOK
		BallInOrder,	    //順番通りにボールを入れたらＯＫ
	}
	
	/// <summary>
	/// Pocket used by the in-area condition. It is hidden in the inspector.
	/// </summary>
	[HideInInspector]
	public SelectPoket SelectPoketPos;
	
	/// <summary>
	/// Each value is its pocket's bit in the mask SelectHole.Init reads (bit n lights SelectHoleObj[n]).
	/// </summary>
	public enum SelectPoket	//上のin_areaポケットへの入射条件が見れるようになる
	{
		LeftBack = 1,//左奥
		LeftCenter = 2,//左中央
		LeftBefore = 4,//手前側
		RightBack = 8,//右奥
		RightCenter = 16,//右中央
		RightBefore = 32,//手前側
	}
}
