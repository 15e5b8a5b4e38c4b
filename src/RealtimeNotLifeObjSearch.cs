/*
 * Watches for balls that have been pocketed between shots in eight-ball, polling GameMaster while
 * ShotFlg is false. First it logs the first pocketed ball found and which player was shooting, and
 * SetEnd stops it logging again until LogReset clears the log. TargetBallSet turns that log into
 * each player's target group in TargetBallType. Once the targets are no longer open, Update sorts
 * pocketed balls against the shooter's group and raises OutRangePocketIn and RangePocketIn. It
 * stops searching once both flags are set.
 */
using UnityEngine;

public class RealtimeNotLifeObjSearch : MonoBehaviour {
    public int CurrentPlayerLog;
    /// <summary>
    /// Index of the logged ball in GameMaster.BallObj. Array.IndexOf gives -1 if the ball is not
    /// found there.
    /// </summary>
    public int BallNumberLog;
    public GameMaster GameMaster;
    public bool SetEnd;



    public bool OutRangePocketIn;//範囲外の球がポケットインしたか
    public bool RangePocketIn;//対象の範囲内の球がポケットインしたか
    /// <summary>
    /// One entry per player, indexed by CurrentPlayer minus 1, so only players 1 and 2 fit. Value 0
    /// means balls 1 to 7, and value 1 means balls 9 and up.
    /// </summary>
    public int[] TargetBallType = new int[2]; //対象球  [0][0]  <-球  //どの球を打ってるかの判断ようの配列 1:outRange 0:inner

	void Start () {
	
	}
	
	void Update () {
        if (GameMaster.ShotFlg == false)
        {
            if (BallNumberLog == 0 && SetEnd == false)
            {
                // Skips LifeObj[0]. Setting i to Count-1 makes the loop's increment end it, so
                // only the first ball found is logged.
                for (int i = 1; i <= GameMaster.LifeObj.Count-1; i++)
                {
                    if (GameMaster.LifeObj[i].GetComponent<BallManager>().LifeFlg == false)
                    {
                        BallNumberLog = System.Array.IndexOf(GameMaster.BallObj, GameMaster.LifeObj[i]);
                        CurrentPlayerLog = GameMaster.CurrentPlayer;
                        i= GameMaster.LifeObj.Count-1;
                        SetEnd = true;
                    }
                }
            }
            else if (GameMaster.EightBallRules.OpenTarget == false) 
            {
                

                // Scanning continues only while at least one flag is still false.
                if (OutRangePocketIn == false || RangePocketIn == false)
                {
                    
                    for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++)
                    {
                        if (GameMaster.LifeObj[i].GetComponent<BallManager>().LifeFlg == false)
                        {
                            int ballNumber = 0;
                            string ballName = GameMaster.LifeObj[i].name;
                            // The ball number is read from characters 13 and 14 of the name, which
                            // must be digits or int.Parse throws. For example, "12" there gives
                            // 12, and "05" starts with 0, so only "5" is read.
                            if (int.Parse(ballName.Substring(13, 1)) == 1)
                            {
                                ballNumber = int.Parse(ballName.Substring(13, 2));
                            }
                            else 
                            {
                                ballNumber = int.Parse(ballName.Substring(14, 1));
                            }


                            // For group 0, numbers 8 and up are out of range. Ball 8 therefore
                            // counts as out of range for both groups.
                            if (TargetBallType[GameMaster.CurrentPlayer - 1] == 0) //<-自分の対象球が0ならこっち
                            {
                                if (ballNumber > 7)
                                {
                                    OutRangePocketIn = true;     //範囲外のみ球があったのをわかるように
                                }
                                else
                                {
                                    RangePocketIn = true;        //範囲内の対象球があったのがわかるように
                                }


                                if (OutRangePocketIn == true && RangePocketIn == true)
                                {
                                    i = GameMaster.LifeObj.Count - 1;
                                }
                            }
                            else  //<-自分の対象球が1なら
                            {     
                                // For group 1, any ball below 9 is out of range and ends the scan
                                // immediately.
                                if (ballNumber <9)
                                {
                                    OutRangePocketIn = true;     // <-範囲外の対象球が入ったのがわかるように
                                    i = GameMaster.LifeObj.Count - 1;
                                }
                                else
                                {
                                    RangePocketIn = true;        //範囲内の球があったのがわかるように
                                }


                                if (OutRangePocketIn == true && RangePocketIn == true)
                                {
                                    i = GameMaster.LifeObj.Count - 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        
	}
    /// <summary>
    /// Clears the log so the next pass of Update can record a new first pocketed ball.
    /// </summary>
    public void LogReset()
    {
        BallNumberLog = 0;
        CurrentPlayerLog = 0;
        SetEnd = false;
    }

    /// <summary>
    /// The shooter gets the group of the logged ball and the other player gets the opposite one.
    /// For example, player 2 with ball 3 sets player 2 to group 0 and player 1 to group 1. Ball 8,
    /// or a player value other than 1 or 2 (such as 0 after LogReset), changes nothing.
    /// </summary>
    public void TargetBallSet() //<-GameMAsterでモードを適応
    {
        switch (CurrentPlayerLog)
        {
            case 1:
                if (BallNumberLog <= 7)
                {
                    TargetBallType[0] = 0;
                    TargetBallType[1] = 1;
                }
                else if (BallNumberLog >= 9)
                {
                    TargetBallType[0] = 1;
                    TargetBallType[1] = 0;
                }
                break;
            case 2:
                if (BallNumberLog <= 7)
                {
                    TargetBallType[0] = 1;
                    TargetBallType[1] = 0;
                }
                else if (BallNumberLog >= 9)
                {
                    TargetBallType[0] = 0;
                    TargetBallType[1] = 1;
                }
                break;
        }
    }
}
