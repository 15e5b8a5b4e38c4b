/*
 * Drives the computer player's nine-ball shot with a per-frame state machine in Update and fires
 * it through AIShot. Each frame it follows the broadcast target ball name and recomputes the flat
 * direction from BallObj[0] to that target. Once a shot is allowed and the AI has waited 0.5 s, it
 * randomizes power and spin once per shot. It then asks RayScan for a detour route, falls back to
 * a jump or hard shot, or aims straight with pocket-based corrections. AIShot aims the cue every
 * frame, waits 1.5 s after the cue reports ready, then launches BallShot and clears all per-shot
 * state.
 */
using UnityEngine;

public class NineBall_AI : MonoBehaviour
{
    public GameMaster GameMaster;//ゲーム全体の処理を管理しているマスター
    public BallShot BallShot;//手球クラス
    public BallTouchManager BallTouchManager;//手球の真の初速を決定するクラス
    public NineBallRules NineBallRules;//ナインボールのゲーム内ルールを取り扱っているクラス
    public CuesManagerScript CuesManagerScript;//回転の方向を定義している
    public RayScan RayScan;//ボールの障害物埋め込み、直線判定、障害物があったらルートを見つけるスクリプト

    public BallControlUIMaster BallControlUIMaster;
    public HitAnchorMaster HitAnchorMaster;//的球がポケットから遠い時、的球が近すぎる時対処するスクリプト

    /// <summary>
    /// Set by Update for one shot. While true, AIShot aims at HitAnchorMaster.AnchorVecSet(),
    /// recomputed on every call, and the flag is cleared only when the shot fires.
    /// </summary>
    private bool AnchorVecSet;//それぞれヒットアンカーの移動方向ベクトルをセットする事があるフラグ
    /// <summary>
    /// Lower priority than AnchorVecSet. When only this is set, one random anchor direction is
    /// picked once and cached in Vec for the whole shot.
    /// </summary>
    private bool RandomAnchorSet;//ヒットアンカー移動方向ベクトルをランダムでセットする事があるフラグ(的球がポケットから遠い時、的球が近すぎる時対処するスクリプト)
    public GameObject Target;//あたる的球

    /// <summary>
    /// Grows only while a shot is allowed and BallObj[0] is active in the hierarchy. It is reset to
    /// 0 when that ball is inactive and after each shot.
    /// </summary>
    private float WaitTime;//CPU球が止まっている状態からウエイトを取る
    private float MaxWaiteTime = 0.5f;//ウエイトを取る最大値

    /// <summary>
    /// Guards the one-time random choice of ShotForce and spin. It is cleared after the shot so the
    /// next shot picks again.
    /// </summary>
    private bool RandomSet;//ボールの初速をランダムでセットするスクリプト


    /// <summary>
    /// Starts each shot as a random 125 to 250 and may be overwritten by the jump or pocket rules
    /// before AIShot uses it.
    /// </summary>
    private float ShotForce;
    private bool StraightHit;
    private Vector2 StraightLineVec;

    /// <summary>
    /// Makes the jump-ball setup run only once per shot, even though the failed-route branch is
    /// reached every frame.
    /// </summary>
    private bool JumpBallSet;//直線ではあたらないから、あててみる

    public tk2dButton BreakingBall_UI_Wndow_Button;//視点変更ボタン

    /// <summary>
    /// 障害物がありましたのでジャンプボールが打てるか探しにいくET
    /// </summary>
    public GameObject BallSetSearch_JumpBallShotSearch_Rote;
    public DummyHit BallSetSearch_AICollider_JumpBallShotSearch;

    void Start()
    {
        // Used until a name logged by GameMaster replaces it in Update.
        Target = GameMaster.BallObj[1];//的球（CPU前提なのでボール２）
    }

    void Update()
    {
        if (BreakingBall_UI_Wndow_Button.enabled)//クリック判定を切る
        {
            BreakingBall_UI_Wndow_Button.enabled = false;
        }

        if (GameMaster.YoungNumberObjNameLog != "")//今狙うボールの名前をブロードキャストをキャッチして格納しておく
        {
            // GameObject.Find runs only when the logged name differs from the current target, so
            // the scene is not searched every frame, but RayScan is handed the target each frame.
            if (GameMaster.YoungNumberObjNameLog != Target.name)
            {
                Target = GameObject.Find(GameMaster.YoungNumberObjNameLog);
            }
            RayScan.Target = Target;
        }

        Debug.DrawLine(GameMaster.BallObj[0].transform.position, Target.transform.position, Color.red);//CPU用デバック線描画
        // new Vector3(dx, dz) leaves z at 0, so normalizing gives the flat direction, and
        // assigning to the Vector2 drops that zero. For example, dx 3 and dz 4 give (0.6, 0.8).
        StraightLineVec = new Vector3(Target.transform.position.x - GameMaster.BallObj[0].transform.position.x, Target.transform.position.z - GameMaster.BallObj[0].transform.position.z).normalized;//.x,0,.z(Vector3->2))
        // Shot logic runs only while GameState is not 3, a shot is allowed and ProductionFlg is
        // off.
        if (NineBallRules.GameState != 3)
        {
            if (GameMaster.ShotFlg)
            {
                if (!NineBallRules.ProductionFlg)
                {
                    if (GameMaster.BallObj[0].activeInHierarchy)//ボールを制御するカメラを使用するフェイズかリプレイしている時はこの処理をしない
                    {
                        WaitTime += Time.deltaTime;//ウエイトフラグを加算
                        if (WaitTime >= MaxWaiteTime)//ウエイトが最大値に達したら開始
                        {
                            if (!RandomSet)//ショット初速をランダムで決める
                            {
                                // Integer Random.Range excludes the maximum, so power is 125 to
                                // 250 and spin type is 0 to 8.
                                ShotForce = Random.Range(125, 251);
                                BallControlUIMaster.MasterGyroType = Random.Range(0, 9);
                                BallControlUIMaster.GyroSetting(BallControlUIMaster.MasterGyroType);
                                RandomSet = true;
                            }

                            if (RayScan.Obstacle)//障害物があれば障害物迂回スキャン処理に移動
                            {
                                // Called every frame while an obstacle is reported. The branch
                                // below waits for RayScan.SearchComplete before shooting.
                                RayScan.RootScan(GameMaster.BallObj[0]);//ボールの位置を指定して迂回路が見つかるか検証

                                if (RayScan.SearchComplete)//ルート探索が終わったら
                                {
                                    if (RayScan.RouteSearchHit)//ルートが見つかっていたら
                                    {
                                        // A shot along a found detour route always uses spin type
                                        // 0.
                                        BallControlUIMaster.MasterGyroType = 0;
                                        BallControlUIMaster.GyroSetting(BallControlUIMaster.MasterGyroType);
                                        // Overrides the straight line for this frame, because it is
                                        // recomputed above every frame.
                                        StraightLineVec = new Vector2(RayScan.ShotVec.x, RayScan.ShotVec.z);
                                        AIShot();
                                        Debug.Log("ルートが確保されました");
                                    }
                                    else//ルートが見つかっていなかったらジャンプボール
                                    {
                                        if (!JumpBallSet)
                                        {
                                            // The search object is enabled only for this check. It
                                            // is placed at BallObj[0] and turned by yaw only
                                            // toward LifeObj[1], then
                                            // BallSetSearch_AICollider_JumpBallShotSearch.InstallationOkFlg
                                            // is read and the object is disabled again.
                                            BallSetSearch_JumpBallShotSearch_Rote.SetActive(true);
                                            BallSetSearch_JumpBallShotSearch_Rote.transform.position = GameMaster.BallObj[0].transform.position;
                                            BallSetSearch_JumpBallShotSearch_Rote.transform.LookAt(GameMaster.LifeObj[1].transform);
                                            BallSetSearch_JumpBallShotSearch_Rote.transform.eulerAngles = new Vector3(0, BallSetSearch_JumpBallShotSearch_Rote.transform.eulerAngles.y, 0);

                                            if (BallSetSearch_AICollider_JumpBallShotSearch.InstallationOkFlg)
                                            {
                                                BallControlUIMaster.JumpSetting(9, false, true);
                                                var Distance = Vector3.Distance(GameMaster.BallObj[0].transform.position, GameMaster.LifeObj[1].transform.position);

                                                // Power grows with the distance from BallObj[0] to
                                                // LifeObj[1]. For example, 750 gives 113 and 1150
                                                // gives 205, while beyond 1300 no case matches and
                                                // the random power stays.
                                                if (Distance <= 700f)//予め距離に応じて最適なショットパワーに設定しておく
                                                {
                                                    ShotForce = 90f;
                                                }
                                                else if (Distance <= 800f)
                                                {
                                                    ShotForce = 113f;
                                                }
                                                else if (Distance <= 900f)
                                                {
                                                    ShotForce = 136;
                                                }
                                                else if (Distance <= 1000f)
                                                {
                                                    ShotForce = 159;
                                                }
                                                else if (Distance <= 1100f)
                                                {
                                                    ShotForce = 182;
                                                }
                                                else if (Distance <= 1200f)
                                                {
                                                    ShotForce = 205;
                                                }
                                                else if (Distance <= 1300f)
                                                {
                                                    ShotForce = 250;
                                                }
                                                Debug.Log("ジャンプボールに変えて賭けます");
                                            }
                                            else
                                            {
                                                // Without a usable jump, spin type 0 and full power
                                                // 250 are applied, while MasterGyroType itself keeps
                                                // its random value.
                                                BallControlUIMaster.GyroSetting(0);
                                                ShotForce = 250;
                                                Debug.Log("ノーマルショットにして場を荒らします");
                                            }
                                            BallSetSearch_JumpBallShotSearch_Rote.SetActive(false);
                                            JumpBallSet = true;
                                        }
                                        // Whichever branch was taken, AIShot runs every frame
                                        // after the search completes, until the shot fires.
                                        AIShot();
                                        Debug.Log("ルートが見つかりませんでした");
                                    }
                                }
                            }
                            else//直線に的球に当てれるよー（それなら障害物迂回スキャン処理避けて直線）
                            {
                                Debug.Log("直線でショット出来る判定に突入");
                                // Pocket correction applies when HoleSearchClose_MinimumRange
                                // finds a pocket for LifeObj[1] and RayScan has not cancelled it.
                                if (GameMaster.HoleSearchClose_MinimumRange(GameMaster.LifeObj[1]) != null && !RayScan.HoleSearchClose_MinimumRange_Cancel)//キューの角度補正する球が的球でなければ
                                {
                                    Debug.Log("ポケットの近くにいて、なおかつ角度補正キャンセルフラグがtrueでないので角度補正をします");
                                    Vector3 CPUCuesPositionForward = RayScan.gameObject.transform.forward;

                                    bool VecXFlg = false;
                                     bool VecZFlg = false;

                                    // An axis matches only when Target_Hole_Vec and RayScan's
                                    // forward have the same strict sign, so a zero on either side
                                    // leaves the flag false.
                                    if (GameMaster.Target_Hole_Vec.x < 0 && CPUCuesPositionForward.x < 0)
                                    {
                                        VecXFlg = true;
                                    }
                                     else if (GameMaster.Target_Hole_Vec.x > 0 && CPUCuesPositionForward.x > 0)
                                    {
                                        VecXFlg = true;
                                     }

                                     if (GameMaster.Target_Hole_Vec.z < 0 && CPUCuesPositionForward.z < 0)
                                    {
                                        VecZFlg = true;
                                    }
                                    else if (GameMaster.Target_Hole_Vec.z > 0 && CPUCuesPositionForward.z > 0)
                                    {
                                        VecZFlg = true;
                                     }

                                    // When both axes match, the shot uses spin 4 and power 250,
                                    // plus anchor aiming only when HoleDistance is 100 or less.
                                    // Any mismatch uses anchor aiming with the current power and
                                    // spin.
                                    if (VecXFlg && VecZFlg)
                                    {
                                        if (GameMaster.HoleDistance <= 100)
                                        {
                                            AnchorVecSet = true;
                                        }
                                        BallControlUIMaster.MasterGyroType = 4;//+下
                                        BallControlUIMaster.GyroSetting(BallControlUIMaster.MasterGyroType);

                                        ShotForce = 250;
                                    }
                                    else
                                    {
                                        AnchorVecSet = true;
                                    }
                                }
                                else if (RayScan.HoleSearchClose_MinimumRange_Cancel)
                                {
                                    Debug.Log("ボール再配置で適正の場所に配置したので角度補正を何もさせない（ポケットとボールの距離によって変化球変更）");
                                    // Picks spin and power from the distance between BallObj[0]
                                    // and the pocket from RayScan.SetHolecheck(). Under 400 gives
                                    // spin 4 with the random power kept, 650 gives spin 0 and 150,
                                    // and 850 gives 200. At 1000 or more nothing changes.
                                    var Distance = Vector3.Distance(GameMaster.BallObj[0].transform.position, RayScan.SetHolecheck().transform.position);
                                    if (Distance < 400f)
                                    {
                                        BallControlUIMaster.MasterGyroType = 4;
                                        BallControlUIMaster.GyroSetting(4);
                                    }
                                    else if (Distance < 800)
									{
                                        BallControlUIMaster.MasterGyroType = 0;
                                        BallControlUIMaster.GyroSetting(0);
                                        Debug.Log("ショットを150に変更");
                                        ShotForce = 150;
                                    }
                                    else if (Distance < 900)
                                    {                                        
                                        BallControlUIMaster.MasterGyroType = 0;
                                        BallControlUIMaster.GyroSetting(0);                                        
                                        Debug.Log("ショットを200に変更");
                                        ShotForce = 200;
                                    }
                                    else if (Distance < 1000)
                                    {
                                        BallControlUIMaster.MasterGyroType = 0;
                                        BallControlUIMaster.GyroSetting(0);
                                        Debug.Log("ショットを250に変更");
                                        ShotForce = 250;
                                    }
                                }
                                else
                                {
                                    // With no pocket found and no cancel, the shot aims at one of
                                    // the two anchors chosen at random.
                                    RandomAnchorSet = true;
                                }
                                
                                AIShot();
                            }
                        }
                    }
                    else
                    {
                        // Leaving the active-ball state restarts the 0.5 s wait.
                        WaitTime = 0;
                    }
                }
            }
        }
    }

    Vector2 Vec;
    bool VecSet_Cuse;
    bool VecSet_BallForce;

    float Latency;

    /// <summary>
    /// Called once per frame by Update after the wait. The cue direction has this priority: anchor
    /// aiming, then the cached random anchor, then StraightLineVec.
    /// </summary>
    public void AIShot()
    {
        //cuesdistanceが１になったらショットさせます

        if (!AnchorVecSet)
        {
            if (!RandomAnchorSet)
            {
                CuesManagerScript.AICues(StraightLineVec, ShotForce);
            }
            else
            {
                // VecSet_Cuse caches the random pick, so the cue and the ball use the same anchor
                // for the whole shot.
                if (!VecSet_Cuse)
                {
                    Vec = HitAnchorMaster.RandomAnchorVecSet();
                    VecSet_Cuse = true;
                }
                CuesManagerScript.AICues(Vec, ShotForce);
            }
        }
        else
        {
            CuesManagerScript.AICues(HitAnchorMaster.AnchorVecSet(), ShotForce);
        }

        // Latency grows only on frames where CuesManagerScript has set both distance and rotation,
        // so the 1.5 s pause starts from that point.
        if (CuesManagerScript.AIDistanceSet && CuesManagerScript.AIRoteSet)//AIショットする角度と距離が定義されたら始める
        {
            if (Latency >= 1.5f)
            {
                if (!AnchorVecSet)
                {//フラグのないままはダイレクトショット
                    if (!RandomAnchorSet)//ポケットが近いとはいえ、障害物迂回が失敗したので、メインポケットから一番近いポケットにベクトルを設定したとき
                    {
                        // The launch direction follows the same priority as the cue aiming above,
                        // so the ball goes where the cue pointed.
                        BallShot.ShotInitialVelocity(StraightLineVec, ShotForce);//AIショット
                    }
                    else
                    {
                        if (!VecSet_BallForce)
                        {
                            VecSet_BallForce = true;
                        }
                        BallShot.ShotInitialVelocity(Vec, ShotForce);//２つのアンカーの片方をランダムで飛ばす
                    }
                }
                else
                {
                    BallShot.ShotInitialVelocity(HitAnchorMaster.AnchorVecSet(), ShotForce);//ヒットアンカーにベクトルを設定して飛ばす
                }

                // Clearing every per-shot flag and counter here lets the next shot start with the
                // wait, pick new power and spin, and redo the jump setup and route scan.
                AnchorVecSet = false;
                RandomAnchorSet = false;
                VecSet_Cuse = false;
                VecSet_BallForce = false;

                Debug.Log("CPU回転を定義");
                BallShot.AxisRotation(ShotForce);//AIショット

                BallTouchManager.RealLaunchTiming = true;

                WaitTime = 0;
                Latency = 0;

                RandomSet = false;

                CuesManagerScript.AICuesDistance = 0f;
                CuesManagerScript.AIDistanceSet = false;
                CuesManagerScript.CuesRoteLogSave = false;
                CuesManagerScript.AIRoteSet = false;

                JumpBallSet = false;
                RayScan.ScanReset();
            }
            else
            {
                Latency += Time.deltaTime;
            }
        }
    }
}
