/*
 * Computer opponent for eight-ball. Update first calls TargetSet until it picks a target.
 * TargetSet ranks candidate balls into seven tiers by a clear straight path, a reachable pocket,
 * closeness to the cue ball (600) and distance from the eight ball (200), then picks at random
 * from the best non-empty tier. While ShotFlg holds, it waits 0.5 s, randomizes power and spin
 * once, and chooses between a routed shot around an obstacle, a jump shot and a direct shot with a
 * spin choice. AIShot then animates the cue through CuesManagerScript and launches through
 * BallShot, after which per-shot state resets but the target stays until Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class EightBall_AI : MonoBehaviour {

    public GameMaster GameMaster;
    public BallShot BallShot;
    public BallTouchManager BallTouchManager;
    public EightBallRules EightBallRules;
    public CuesManagerScript CuesManagerScript;
    public RayScan RayScan;
    public BallControlUIMaster BallControlUIMaster;
    public HitAnchorMaster HitAnchorMaster;

    /// <summary>
    /// When set, AIShot aims with HitAnchorMaster.AnchorVecSet() instead of StraightLineVec;
    /// cleared after each launch.
    /// </summary>
    bool AnchorVecSet;

    /// <summary>
    /// When set, AIShot aims with a random anchor vector drawn once into Vec; cleared after each
    /// launch.
    /// </summary>
    bool RandomAnchorSet;

    /// <summary>
    /// Defaults to BallObj[1] until a selection method assigns a chosen ball.
    /// </summary>
    public GameObject Target;

    /// <summary>
    /// Grows while a shot is allowed; shot setup starts once it reaches MaxWaiteTime. It is zeroed
    /// when production runs, when the cue ball is inactive, or after a launch.
    /// </summary>
    private float WaitTime;

    /// <summary>
    /// Keeps the power and spin randomization to once per shot.
    /// </summary>
    private bool RandomSet;

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so the random value is 125 to 250. The
    /// jump, pocket-angle and pocket-distance branches may overwrite it.
    /// </summary>
    private float ShotForce;

    private bool StraightHit;

    /// <summary>
    /// Normalized XZ direction from the cue ball to Target, rebuilt every frame; the routed-shot
    /// branch replaces it with RayScan.ShotVec.
    /// </summary>
    private Vector2 StraightLineVec;

    /// <summary>
    /// Keeps the jump probe setup to once per shot.
    /// </summary>
    private bool JumpBallSet;

    public GameObject BallSetSearch_JumpBallShotSearch_Rote;

    public DummyHit BallSetSearch_AICollider_JumpBallShotSearch;



    public RealtimeNotLifeObjSearch RealtimeNotLifeObjSearch;
    /// <summary>
    /// Candidate and tier lists are filled by the selection methods and cleared only by Reset.
    /// </summary>
    public List<GameObject> TargetCandidate = new List<GameObject>();
    public List<GameObject> OnePointBall = new List<GameObject>();
    public List<GameObject> TwoPointBall = new List<GameObject>();
    public List<GameObject> ThreePointBall = new List<GameObject>();
    public List<GameObject> FourPointBall = new List<GameObject>();
    public List<GameObject> FivePointBall = new List<GameObject>();
    public List<GameObject> SixPointBall = new List<GameObject>();
    public List<GameObject> SevenPointBall = new List<GameObject>();

    /// <summary>
    /// Set once a target is chosen; it gates all shooting logic in Update and stops selection from
    /// running again.
    /// </summary>
    public bool LowOrHighSearchEnd;

    public tk2dButton BreakingBall_UI_Wndow_Button;

    /// <summary>
    /// Mirrors LowOrHighSearchEnd after each TargetSet call so TargetSet stops being called.
    /// </summary>
    private bool TargetSet_Exit;

    /// <summary>
    /// Counts seconds after the cue is in place; the ball launches at 1.5.
    /// </summary>
    private float Latency;


    void Start () {
        Target = GameMaster.BallObj[1];
	}
	
    /// <summary>
    /// Must run before the next turn: without it, TargetSet is never called again and the old
    /// target is reused.
    /// </summary>
    public void Reset() {
        OnePointBall.Clear();
        TwoPointBall.Clear();
        ThreePointBall.Clear();
        FourPointBall.Clear();
        FivePointBall.Clear();
        SixPointBall.Clear();
        SevenPointBall.Clear();
        TargetCandidate.Clear();
        LowOrHighSearchEnd = false;
        TargetSet_Exit = false;
    }


    public void TargetSet() {
        // Selection only happens in GameState 1 and only once per Reset.
        if (EightBallRules.GameState == 1 && !LowOrHighSearchEnd) {
            if (GameMaster.EightBallRules.OpenTarget) {
                // Starts at 1 to skip the cue ball and excludes the eight ball while groups are
                // still open.
                for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++) {
                    if (GameMaster.LifeObj[i] != GameMaster.BallObj[8]) {
                        TargetCandidate.Add(GameMaster.LifeObj[i]);
                    }
                }
            } else {
                // Group 0 keeps balls numbered 7 or lower and group 1 keeps balls numbered 9 or
                // higher, so the eight ball is excluded either way.
                switch (RealtimeNotLifeObjSearch.TargetBallType[GameMaster.CurrentPlayer - 1]) {
                    case 0:
                        for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++) {
                            int ballNumber = 0;
                            string TargetBallName = GameMaster.LifeObj[i].name;
                            // Reads the ball number from the object name. If the character at 13
                            // is '1', two digits from 13 are parsed, so '1','2' gives 12;
                            // otherwise the single digit at 14 is used.
                            if (int.Parse(TargetBallName.Substring(13, 1)) == 1) {
                                ballNumber = int.Parse(TargetBallName.Substring(13, 2));
                            } else {
                                ballNumber = int.Parse(TargetBallName.Substring(14, 1));
                            }
                            if (ballNumber <= 7) TargetCandidate.Add(GameMaster.LifeObj[i]);
                        }
                        // When the group has no live balls left, the eight ball becomes the only
                        // candidate.
                        if (TargetCandidate.Count == 0) TargetCandidate.Add(GameMaster.BallObj[8]);
                        break;
                    case 1:
                        for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++) {
                            int ballNumber = 0;
                            string TargetBallName = GameMaster.LifeObj[i].name;
                            if (int.Parse(TargetBallName.Substring(13, 1)) == 1) {
                                ballNumber = int.Parse(TargetBallName.Substring(13, 2));
                            } else {
                                ballNumber = int.Parse(TargetBallName.Substring(14, 1));
                            }
                            if (ballNumber >= 9) TargetCandidate.Add(GameMaster.LifeObj[i]);
                        }
                        if (TargetCandidate.Count == 0) TargetCandidate.Add(GameMaster.BallObj[8]);
                        break;
                }

            }

            // Each candidate goes into the first tier whose test passes. For example, a clear
            // path, a found pocket, 700 from the cue ball and 300 from the eight ball fails tier 7
            // on distance and lands in tier 6. A blocked ball farther than 600 from the cue ball
            // enters no tier.
            for (int i = 0; i <= TargetCandidate.Count - 1; i++) {
                GameObject HoleSearch_Target_Hole = null;
                // RayScan.Obstacle is overwritten by every scan, so it is read right after the
                // call for this candidate.
                RayScan.StraightScan_EightBall(GameMaster.BallObj[0], TargetCandidate[i]);
                bool isObstacle = RayScan.Obstacle;

                // A null result means no pocket was found for this ball, which rules out the top
                // three tiers.
                HoleSearch_Target_Hole = GameMaster.HoleSearchClose_MinimumRange(TargetCandidate[i]);

                if (!isObstacle && HoleSearch_Target_Hole != null &&
                    Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[0].transform.position) <= 600 &&
                    Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[8].transform.position) >= 200) {
                    //遮りがない&&ホールが取得できた&&目的球から手球の距離が近い&&目的球から8番の距離が離れてる
                    SevenPointBall.Add(TargetCandidate[i]);
                    //遮りがない&&ホールが取得できた
                    //6点
                } else if (!isObstacle && HoleSearch_Target_Hole != null && Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[8].transform.position) >= 200) {
                    SixPointBall.Add(TargetCandidate[i]);
                    //遮りがない&&ホールが取得できた&&目的球から8番手球の距離が近い
                    //5点
                } else if (!isObstacle && HoleSearch_Target_Hole != null &&
                    Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[8].transform.position) <= 200 &&
                    Vector3.Distance(HoleSearch_Target_Hole.transform.position, GameMaster.BallObj[0].transform.position) <= Vector3.Distance(HoleSearch_Target_Hole.transform.position, GameMaster.BallObj[8].transform.position)
                    ) {
                    FivePointBall.Add(TargetCandidate[i]);
                    //遮りがない&&目的球から手球の距離が近い&&目的球から8番手球の距離が離れてる	
                    //4点
                } else if (!isObstacle && Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[0].transform.position) <= 600 &&
                    Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[8].transform.position) >= 200) {
                    FourPointBall.Add(TargetCandidate[i]);
                    //遮りがない&&目的球から手球の距離が近い
                    //3点
                } else if (!isObstacle && Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[0].transform.position) <= 600) {
                    ThreePointBall.Add(TargetCandidate[i]);
                    //遮りがない
                    //2点
                } else if (!isObstacle) {
                    TwoPointBall.Add(TargetCandidate[i]);
                    //目的球から手球の距離が近い
                    //1点
                } else if (Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[0].transform.position) <= 600) {
                    OnePointBall.Add(TargetCandidate[i]);
                }
            }

            // Random.Range with int bounds excludes the count, so the index is always inside the
            // chosen list.
            if (SevenPointBall.Count != 0) {
                Target = SevenPointBall[Random.Range(0, SevenPointBall.Count)];
            } else if (SixPointBall.Count != 0) {
                Target = SixPointBall[Random.Range(0, SixPointBall.Count)];
            } else if (FivePointBall.Count != 0) {
                Target = FivePointBall[Random.Range(0, FivePointBall.Count)];
            } else if (FourPointBall.Count != 0) {
                Target = FourPointBall[Random.Range(0, FourPointBall.Count)];
            } else if (ThreePointBall.Count != 0) {
                Target = ThreePointBall[Random.Range(0, ThreePointBall.Count)];
            } else if (TwoPointBall.Count != 0) {
                Target = TwoPointBall[Random.Range(0, TwoPointBall.Count)];
            } else if (OnePointBall.Count != 0) {
                Target = OnePointBall[Random.Range(0, OnePointBall.Count)];
            } else {
                // Reached only when no candidate entered any tier.
                Target = TargetCandidate[Random.Range(0, TargetCandidate.Count)];
            }
            // RayScan's later scans aim at this ball.
            this.RayScan.Target = Target;
            LowOrHighSearchEnd = true;
        }

    }

    /// <summary>
    /// Alternative selection with no GameState check and no obstacle scan. It uses two tiers: a
    /// found pocket and at least 200 from the eight ball gives TwoPointBall; the distance alone
    /// gives OnePointBall. Candidates under 200 from the eight ball are used only by the fallback.
    /// </summary>
    public void TargetSet_WhiteBallRelocation_AI() {
        if (!LowOrHighSearchEnd) {
            if (GameMaster.EightBallRules.OpenTarget) {
                for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++) {
                    if (GameMaster.LifeObj[i] != GameMaster.BallObj[8]) {
                        TargetCandidate.Add(GameMaster.LifeObj[i]);
                    }
                }
            } else {
                switch (RealtimeNotLifeObjSearch.TargetBallType[GameMaster.CurrentPlayer - 1]) {
                    case 0:
                        for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++) {
                            int ballNumber = 0;
                            string TargetBallName = GameMaster.LifeObj[i].name;
                            if (int.Parse(TargetBallName.Substring(13, 1)) == 1) {
                                ballNumber = int.Parse(TargetBallName.Substring(13, 2));
                            } else {
                                ballNumber = int.Parse(TargetBallName.Substring(14, 1));
                            }
                            if (ballNumber <= 7) TargetCandidate.Add(GameMaster.LifeObj[i]);
                        }
                        if (TargetCandidate.Count == 0) TargetCandidate.Add(GameMaster.BallObj[8]);
                        break;
                    case 1:
                        for (int i = 1; i <= GameMaster.LifeObj.Count - 1; i++) {
                            int ballNumber = 0;
                            string TargetBallName = GameMaster.LifeObj[i].name;
                            if (int.Parse(TargetBallName.Substring(13, 1)) == 1) {
                                ballNumber = int.Parse(TargetBallName.Substring(13, 2));
                            } else {
                                ballNumber = int.Parse(TargetBallName.Substring(14, 1));
                            }
                            if (ballNumber >= 9) TargetCandidate.Add(GameMaster.LifeObj[i]);
                        }
                        if (TargetCandidate.Count == 0) TargetCandidate.Add(GameMaster.BallObj[8]);
                        break;
                }

            }


            for (int i = 0; i <= TargetCandidate.Count - 1; i++) {
                GameObject HoleSearch_Target_Hole = GameMaster.HoleSearchClose_MinimumRange(TargetCandidate[i]);
                if (HoleSearch_Target_Hole != null &&
                    Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[8].transform.position) >= 200) {
                    TwoPointBall.Add(TargetCandidate[i]);
                    //目的球から8番の距離が離れてる
                    //1点
                } else if (Vector3.Distance(TargetCandidate[i].transform.position, GameMaster.BallObj[8].transform.position) >= 200) {
                    OnePointBall.Add(TargetCandidate[i]);
                }
            }
        }


        // Runs even after a target was chosen, so each call draws again at random from the lists
        // already filled.
        if (TwoPointBall.Count != 0) {
            Target = TwoPointBall[Random.Range(0, TwoPointBall.Count)];
        } else if (OnePointBall.Count != 0) {
            Target = OnePointBall[Random.Range(0, OnePointBall.Count)];
        } else {
            Target = TargetCandidate[Random.Range(0, TargetCandidate.Count)];
        }
        this.RayScan.Target = Target;
        LowOrHighSearchEnd = true;

    }

    /// <summary>
    /// Delay in seconds before the AI starts setting up a shot.
    /// </summary>
    private float MaxWaiteTime = 0.5f;

    void Update () {
        // TargetSet runs until it has chosen a target (it waits for GameState 1), then not again
        // until Reset clears TargetSet_Exit.
        if (!TargetSet_Exit) {
            TargetSet();
            TargetSet_Exit = LowOrHighSearchEnd;
        }

        // Nothing below runs until a target exists.
        if (!LowOrHighSearchEnd) return;
        // Disables the break-shot UI button while the AI plays.
        if (BreakingBall_UI_Wndow_Button.enabled) {
            BreakingBall_UI_Wndow_Button.enabled = false;
        }

        Debug.DrawLine(GameMaster.BallObj[0].transform.position, Target.transform.position, Color.red, 0f, true);
        // The two-argument Vector3 has z = 0, so after normalizing and converting to Vector2 the
        // result is (dx, dz) of the cue-to-target line.
        StraightLineVec = new Vector3(Target.transform.position.x - GameMaster.BallObj[0].transform.position.x
            , Target.transform.position.z - GameMaster.BallObj[0].transform.position.z).normalized;

        // GameState 3 blocks shooting, and the inner else only resets WaitTime when production
        // runs or the cue ball is inactive.
        if (EightBallRules.GameState != 3 &&
            GameMaster.ShotFlg) {
            if (!EightBallRules.ProductionFlg &&
                GameMaster.BallObj[0].activeInHierarchy) {
                WaitTime += Time.deltaTime;
                if (WaitTime >= MaxWaiteTime) {
                    // Rescans the path to Target, then draws power 125–250 and a gyro type 0–8
                    // once per shot.
                    if (!RandomSet) {
                        RayScan.StraightScan_EightBall(GameMaster.BallObj[0], Target);
                        ShotForce = Random.Range(125, 251);
                        BallControlUIMaster.MasterGyroType = Random.Range(0, 9);
                        BallControlUIMaster.GyroSetting(BallControlUIMaster.MasterGyroType);
                        RandomSet = true;
                    }

                    if (RayScan.Obstacle) {
                        RayScan.SearchComplete = true;
                        if (RayScan.SearchComplete) {
                            // A route around the obstacle was found, so the shot uses no spin and
                            // aims along the XZ part of RayScan.ShotVec.
                            if (RayScan.RouteSearchHit) {

                                BallControlUIMaster.MasterGyroType = 0;
                                BallControlUIMaster.GyroSetting(BallControlUIMaster.MasterGyroType);
                                StraightLineVec = new Vector2(RayScan.ShotVec.x
                                    , RayScan.ShotVec.z);
                                AIShot();
                            } else {
                                // No route, so a jump shot is set up once. The probe is placed on
                                // the cue ball and turned toward Target about the vertical axis
                                // only, keeping it level.
                                if (!JumpBallSet) {
                                    BallSetSearch_JumpBallShotSearch_Rote.SetActive(true);
                                    BallSetSearch_JumpBallShotSearch_Rote.transform.position = GameMaster.BallObj[0].transform.position;
                                    BallSetSearch_JumpBallShotSearch_Rote.transform.LookAt(Target.transform);
                                    BallSetSearch_JumpBallShotSearch_Rote.transform.eulerAngles = new Vector3(0, BallSetSearch_JumpBallShotSearch_Rote.transform.eulerAngles.y, 0);
                                    // If the probe reports room to place the jump, jump setting 9
                                    // is used with distance-based power; otherwise spin is cleared
                                    // and power is 250.
                                    if (BallSetSearch_AICollider_JumpBallShotSearch.InstallationOkFlg) {
                                        BallControlUIMaster.JumpSetting(9, false, true);
                                        // Power rises with distance to Target: 90 up to 700,
                                        // then +23 per 100 up to 205 at 1200, and 250 up to
                                        // 1300. Beyond 1300 the earlier random power stays.
                                        float Distance = Vector3.Distance(GameMaster.BallObj[0].transform.position, Target.transform.position);
                                        if (Distance <= 700) {
                                            ShotForce = 90;
                                        } else if (Distance <= 800) {
                                            ShotForce = 113;
                                        } else if (Distance <= 900) {
                                            ShotForce = 136;
                                        } else if (Distance <= 1000) {
                                            ShotForce = 159;
                                        } else if (Distance <= 1100) {
                                            ShotForce = 182;
                                        } else if (Distance <= 1200) {
                                            ShotForce = 205;
                                        } else if (Distance <= 1300) {
                                            ShotForce = 250;
                                        }
                                    } else {
                                        BallControlUIMaster.GyroSetting(0);
                                        ShotForce = 250;
                                    }
                                    // The probe is only needed for this one reading, so it is
                                    // switched off again.
                                    BallSetSearch_JumpBallShotSearch_Rote.SetActive(false);
                                    JumpBallSet = true;
                                }
                                AIShot();
                            }
                        }

                    } else {
                        // For a direct shot, spin depends on whether the pocket direction and the
                        // aim share signs on both axes.
                        if (GameMaster.HoleSearchClose_MinimumRange(Target) != null &&
                            !RayScan.HoleSearchClose_MinimumRange_Cancel) {
                            Vector3 aimDir = this.RayScan.gameObject.transform.forward;
                            bool ForVec_X = false, ForVec_Z = false;
                            // Each axis counts only when both values are nonzero with the same
                            // sign. For example, Target_Hole_Vec (-0.5, 0, 0.8) with aim (-0.3, 0,
                            // 0.9) matches both axes.
                            if ((GameMaster.Target_Hole_Vec.x < 0 && aimDir.x < 0) ||
                                (GameMaster.Target_Hole_Vec.x > 0 && aimDir.x > 0)) {
                                ForVec_X = true;
                            }
                            if ((GameMaster.Target_Hole_Vec.z < 0 && aimDir.z < 0) ||
                                (GameMaster.Target_Hole_Vec.z > 0 && aimDir.z > 0)) {
                                ForVec_Z = true;
                            }

                            // When both axes match, gyro 4 is used at power 250, and the anchor
                            // aim is used only within a HoleDistance of 100. When they do not
                            // match, the anchor aim is used at the random power.
                            if (ForVec_X && ForVec_Z) {

                                if (GameMaster.HoleDistance <= 100)
                                    AnchorVecSet = true;
                                BallControlUIMaster.MasterGyroType = 4;
                                BallControlUIMaster.GyroSetting(BallControlUIMaster.MasterGyroType);
                                ShotForce = 250;
                            } else {
                                AnchorVecSet = true;
                            }
                        } else if (RayScan.HoleSearchClose_MinimumRange_Cancel) {
                            float Distance = Vector3.Distance(GameMaster.BallObj[0].transform.position
                                , this.RayScan.SetHolecheck().transform.position);
                            // Spin and power come from the cue ball's distance to
                            // RayScan.SetHolecheck(). Below 400, gyro 4 keeps the random power;
                            // 850 gives gyro 0 at 200. At 1000 or beyond, the random spin and
                            // power stay.
                            if (Distance < 400) {
                                BallControlUIMaster.MasterGyroType = 4;
                                BallControlUIMaster.GyroSetting(4);
                            } else if (Distance < 800) {
                                BallControlUIMaster.MasterGyroType = 0;
                                BallControlUIMaster.GyroSetting(0);
                                ShotForce = 150;
                            } else if (Distance < 900) {
                                BallControlUIMaster.MasterGyroType = 0;
                                BallControlUIMaster.GyroSetting(0);
                                ShotForce = 200;
                            } else if (Distance < 1000) {
                                BallControlUIMaster.MasterGyroType = 0;
                                BallControlUIMaster.GyroSetting(0);
                                ShotForce = 250;
                            }
                        } else {
                            //デフォRandomAnchor
                            RandomAnchorSet = true;
                        }
                        // Called every frame while these conditions hold, because AIShot advances
                        // the cue animation a step per call.
                        AIShot();
                    }
                }
            } else {
                WaitTime = 0;
            }
        }
    }

    /// <summary>
    /// Keeps the random anchor draw to once per shot.
    /// </summary>
    private bool VecSet_Cuse;
    private bool VecSet_BallForce;
    /// <summary>
    /// Cached random anchor vector, used for both the cue and the launch so they match.
    /// </summary>
    private Vector2 Vec;
    public void AIShot() {
        // The same aim choice is passed to AICues every call, so the cue keeps pointing where the
        // ball will go.
        if (!AnchorVecSet) {
            if(!RandomAnchorSet) {
                this.CuesManagerScript.AICues(StraightLineVec, ShotForce);
            } else {
                // The random anchor is drawn once, for the cue; the ball is shot along the same one.
                if (!VecSet_Cuse) {
                    Vec = this.HitAnchorMaster.RandomAnchorVecSet();
                    VecSet_Cuse = true;
                }
                this.CuesManagerScript.AICues(Vec, ShotForce);
            }
        } else {
            this.CuesManagerScript.AICues(this.HitAnchorMaster.AnchorVecSet(), ShotForce);
        }

        // The launch waits until CuesManagerScript reports both cue distance and rotation as set.
        if (CuesManagerScript.AIDistanceSet &&
            CuesManagerScript.AIRoteSet
            ) {
            // Latency grows only on calls after both flags are set, so the launch comes 1.5 s
            // after the cue is in place.
            if (Latency >= 1.5f) {
                if (!AnchorVecSet) {
                    if (!RandomAnchorSet) {
                        BallShot.ShotInitialVelocity(StraightLineVec, ShotForce);
                    } else {
                        if (!VecSet_BallForce) {
                            VecSet_BallForce = true;
                        }
                        BallShot.ShotInitialVelocity(Vec, ShotForce);
                    }
                } else {
                    BallShot.ShotInitialVelocity(this.HitAnchorMaster.AnchorVecSet(), ShotForce);
                }
                // Per-shot state is cleared after the launch, so the next shot waits 0.5 s again,
                // re-randomizes, and re-runs the cue placement and scan. Target and
                // LowOrHighSearchEnd are kept until Reset.
                AnchorVecSet = false;
                RandomAnchorSet = false;
                VecSet_Cuse = false;
                VecSet_BallForce = false;
                BallShot.AxisRotation(ShotForce);
                BallTouchManager.RealLaunchTiming = true;
                WaitTime = 0;
                Latency = 0;
                RandomSet = false;

                CuesManagerScript.AICuesDistance = 0;
                CuesManagerScript.AIDistanceSet = false;
                CuesManagerScript.CuesRoteLogSave = false;
                CuesManagerScript.AIRoteSet = false;
                JumpBallSet = false;
                RayScan.ScanReset();


            } else {
                Latency += Time.deltaTime;
            }
        }
    }
}
