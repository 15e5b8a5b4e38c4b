/*
 * Moves seven target markers onto the current player's ball group each frame. It starts only after
 * RealtimeNotLifeObjSearch.SetEnd is set and while EightBallRules.ProductionFlg is clear. The
 * group comes from TargetBallType, indexed by player. Group 0 follows BallObj[1..7] and group 1
 * follows the last seven entries of BallObj. Once every ball of the group has LifeFlg cleared and
 * the player's GroupAllPocketInTurnCnt is at least 1, markers 1–6 hide and marker 0 moves to
 * BallObj[8]. The two check methods find whether a group is fully out.
 */
using UnityEngine;

public class EightBallTargetMaercer : MonoBehaviour {

    public GameMaster GameMaster;

    /// <summary>
    /// In group 0, marker i follows BallObj[i + 1]; in group 1 it follows BallObj[BallObj.Length -
    /// 7 + i]. Marker 0 is reused for BallObj[8] once the group is cleared.
    /// </summary>
    public MeshRenderer[] BallTarget_Rend = new MeshRenderer[7];

    /// <summary>
    /// Copied from TargetBallType for the current player; TargetDisplay only acts on 0 and 1, and
    /// other values leave the markers untouched.
    /// </summary>
    public int TargetDisplayState;
    public RealtimeNotLifeObjSearch RealtimeNotLifeObjSearch;

    /// <summary>
    /// Results of the latest group check; AllPocketIn mirrors whichever group was checked last.
    /// </summary>
    public bool AllPocketIn_Hight;
    public bool AllPocketIn_Low;
    public bool AllPocketIn;


    void Start() {

    }

    void Update() {
        if (this.RealtimeNotLifeObjSearch.SetEnd && 
            !this.GameMaster.EightBallRules.ProductionFlg) {
            // CurrentPlayer values other than 1 and 2 keep the previous TargetDisplayState.
            switch (this.GameMaster.CurrentPlayer) {
                case 1:
                    TargetDisplayState = this.RealtimeNotLifeObjSearch.TargetBallType[0];
                    break;
                case 2:
                    TargetDisplayState = this.RealtimeNotLifeObjSearch.TargetBallType[1];
                    break;
            }
            TargetDisplay();
        }
    }

    private void TargetDisplay() {
        switch (TargetDisplayState) {
            case 0:
                if (this.GameMaster.ShotFlg) {
                    AllPocketIn_Low = AllPocketIn_LowCheck();
                    AllPocketIn = AllPocketIn_Low;
                    if (!AllPocketIn_Low) {
                        // Runs every frame while ShotFlg holds, so the markers keep following
                        // moving balls.
                        for (int i = BallTarget_Rend.Length - 1; i >= 0; i--) {
                            if (!BallTarget_Rend[i].enabled)
                                BallTarget_Rend[i].enabled = true;
                            BallTarget_Rend[i].gameObject.transform.position = this.GameMaster.BallObj[i + 1].transform.position;
                        }
                    } else if (this.GameMaster.EightBallRules.GroupAllPocketInTurnCnt[this.GameMaster.CurrentPlayer - 1] >= 1) {
                        for (int i = 1 /*今回は1*/; i <= BallTarget_Rend.Length - 1; i++) {
                            BallTarget_Rend[i].enabled = false;
                        }
                        if (this.GameMaster.ShotFlg) {
                            BallTarget_Rend[0].enabled = true;
                            BallTarget_Rend[0].gameObject.transform.position = this.GameMaster.BallObj[8].transform.position;
                        } else {
                            BallTarget_Rend[0].enabled = false;
                            BallTarget_Rend[0].gameObject.transform.position = this.GameMaster.BallObj[8].transform.position;
                        }
                    }
                } else {
                    // Outside ShotFlg, group 0 hides every marker.
                    for (int i = BallTarget_Rend.Length - 1; i >= 0; i--) {
                        if (BallTarget_Rend[i].enabled) {
                            BallTarget_Rend[i].enabled = false;
                        }
                    }
                }
                break;
            case 1:

                // Unlike group 0, group 1 runs its check whether or not ShotFlg is set.
                AllPocketIn_Hight = AllPocketIn_HightCheck();
                AllPocketIn = AllPocketIn_Hight;
                if (!AllPocketIn_Hight) {
                    if (this.GameMaster.ShotFlg) {
                        // j walks down from the last ball; with L balls, marker 6 takes
                        // BallObj[L-1] and marker 0 takes BallObj[L-7].
                        int j = this.GameMaster.BallObj.Length - 1;
                        for (int i = BallTarget_Rend.Length - 1 /*今回は6*/; i >= 0; i--) {
                            if (!BallTarget_Rend[i].enabled)
                                BallTarget_Rend[i].enabled = true;
                            BallTarget_Rend[i].gameObject.transform.position = this.GameMaster.BallObj[j].transform.position;
                            j--;
                        }
                    } else {
                        for (int i = BallTarget_Rend.Length - 1 /*今回は6*/; i >= 0; i--) {
                            if (BallTarget_Rend[i].enabled) {
                                BallTarget_Rend[i].enabled = false;
                            }
                        }
                    }

                } else if (this.GameMaster.EightBallRules.GroupAllPocketInTurnCnt[this.GameMaster.CurrentPlayer - 1] >= 1) {
                    for (int i = 1 /*今回は1*/; i <= BallTarget_Rend.Length - 1; i++) {
                        BallTarget_Rend[i].enabled = false;
                    }
                    if (this.GameMaster.ShotFlg) {
                        BallTarget_Rend[0].enabled = true;
                        BallTarget_Rend[0].gameObject.transform.position = this.GameMaster.BallObj[8].transform.position;
                    } else {
                        BallTarget_Rend[0].enabled = false;
                        BallTarget_Rend[0].gameObject.transform.position = this.GameMaster.BallObj[8].transform.position;
                    }
                }
                break;
        }
    }

    public bool AllPocketIn_LowCheck() {
        bool Check = false;
        // Walks BallObj[7] down to BallObj[1]. The first ball with LifeFlg set forces false, and
        // setting i = 0 ends the loop after the decrement, so true means all seven are out.
        for (int i = 6; i >= 0; i--) {
            if (this.GameMaster.BallObj[i + 1].GetComponent<BallManager>().LifeFlg) {
                Check = false;
                i = 0;
            } else {
                Check = true;
            }
        }
        if (!AllPocketIn_Low && Check) AllPocketIn_Low = Check;
        return Check;
    }
    public bool AllPocketIn_HightCheck() {
        bool Check = false;
        // Same scan over the last seven entries. ballIndex drops only when a ball is out, and a
        // live ball stops the scan.
        int ballIndex = this.GameMaster.BallObj.Length-1;
        for (int i = 6; i >= 0; i--) {
            if (this.GameMaster.BallObj[ballIndex].GetComponent<BallManager>().LifeFlg) {
                Check = false;
                i = 0;
            } else {
                Check = true;
                ballIndex--;
            }
        }
        if (!AllPocketIn_Hight && Check) AllPocketIn_Hight = Check;
        return Check;
    }
}
