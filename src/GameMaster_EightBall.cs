/*
 * Runs a pool table scene. Each frame it hands control to the AI or to touch input in CPU mode,
 * waits until every ball has stayed still for a set time, rebuilds the lists of live and pocketed
 * balls, and then runs NineBallRules while GameTypeNumber is 0. When the cue ball must be placed
 * by hand, WhiteBallRelocation drags a dummy ball under the pointer. WhiteBallRelocation_AI
 * instead samples spots around the lowest-numbered live object ball and ranks them into tiers.
 * Both paths end in BallReInstallationButtonOn, which moves the real cue ball onto the dummy and
 * resets rule state. Start reads player count, CPU mode, table design and cue-ball skin from
 * PlayerPrefs and rotates the BGM track.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameMaster_EightBall : MonoBehaviour {
    public bool ChallengeMode;

    /// <summary>
    /// Selects the rule set: 0 runs NineBallRules in Update, and 0 or 1 chooses which rules get
    /// their state reset in BallReInstallationButtonOn.
    /// </summary>
    public int GameTypeNumber;
    /// <summary>
    /// Set true once all balls have settled. It is cleared when BallTouchManager reports
    /// RealLaunchTiming, which marks a new shot.
    /// </summary>
    public bool ShotFlg;

    /// <summary>
    /// Both counters are zeroed in BallSearch; the live counts come from the LifeObj and NotLifeObj
    /// list sizes.
    /// </summary>
    public int LifeObjNumber;
    public int NotLifeObjNumber;

    public int StopBallCnt;

    /// <summary>
    /// Name of LifeObj[1], the lowest-numbered object ball still in play, captured once each time
    /// the balls stop; NextYoungNumberObjNameLog holds LifeObj[2].
    /// </summary>
    public string YoungNumberObjNameLog;
    public string NextYoungNumberObjNameLog;
    /// <summary>
    /// Pocketed count from the previous BallSearch, compared against the new count to detect a
    /// pocketing.
    /// </summary>
    public int NotLifeObjNumberLog;

    public BallTouchManager BallTouchManager;
    /// <summary>
    /// BallObj and BallManager are parallel arrays: index 0 is the cue ball and indices 1 to 15 are
    /// the object balls.
    /// </summary>
    public GameObject[] BallObj = new GameObject[16];
    public BallManager[] BallManager = new BallManager[16];

    public bool GameStartFlg;

    public bool YoungNumberObjNameLogHit;

    /// <summary>
    /// Set by BallSearch when the pocketed count has grown since the last check, and cleared at
    /// each shot launch.
    /// </summary>
    public bool PocketInFlg;

    public int PlayerNumberPeople;

    public int ThisRack;

    /// <summary>
    /// In CPU mode, value 2 means the AI's turn.
    /// </summary>
    public int CurrentPlayer;

    /// <summary>
    /// Index 0 always holds the cue ball whatever its LifeFlg, followed by live object balls in
    /// ascending number; NotLifeObj holds only object balls.
    /// </summary>
    public List<GameObject> LifeObj = new List<GameObject>();
    public List<GameObject> NotLifeObj = new List<GameObject>();

    /// <summary>
    /// Cleared the first time the balls are seen moving while ShotFlg is false.
    /// </summary>
    public bool ShotChanceFlg = true;
    public int[] FoulCount = new int[3];
    public int[] RackCount= new int[3];

    public NineBallRules NineBallRules;
    public OnePocketRules OnePocketRules;

    public GameObject arrow;
    public GameObject GuidLine;

    public GameObject OKButton;

    public GameObject WhiteBallDummy;
    public GameObject NotBallIcon;
    /// <summary>
    /// 白球を掴んだフラグ
    /// </summary>
    public bool WhiteBallHit;

    public RaycastHit HitPosObj;
    public DummyHit dummyHit;

    Vector3 okButtonPos;

    public GameObject WhiteBallShadow;

    public GameObject ActiveFalseBalls;
    /// <summary>
    /// True once every BallManager has reported StopFlag continuously for more than Interval
    /// seconds; it goes false as soon as any ball moves.
    /// </summary>
    public bool AllBallStop;

    /// <summary>
    /// Seconds of continuous stillness. It resets on any movement, on shot launch and after each
    /// full stop.
    /// </summary>
    float TimeCounter;
    /// <summary>
    /// Gate so BallSearch and the name logs run only once per stop; it is re-armed at shot launch.
    /// </summary>
    bool CheckBall = true;
    /// <summary>
    /// Pointer world position from the previous frame, used to drag the dummy by delta.
    /// </summary>
    Vector3 beforePos = Vector3.zero;
    float Interval = 2f;
    int CPU = 1;
    /// <summary>
    /// Resting position of the dummy ball recorded in Start; the dummy is returned here after each
    /// placement.
    /// </summary>
    public Vector3 DummyObjStartPosLog;
    [SerializeField] Material[] poolTableTextures;
    [SerializeField] Material[] poolTableFrameTextures;
    [SerializeField] MeshRenderer poolTableRenderer = null;
    [SerializeField] MeshRenderer poolTableWallRenderer = null;
    [SerializeField] MeshRenderer poolTableFrameRenderer = null;
    [SerializeField] ParticleSystem ballCircle = null;
    /// <summary>
    /// Both palettes are indexed by desgin and must hold an entry for every design value stored in
    /// PlayerPrefs.
    /// </summary>
    public Color[] stageColor;
    public Color[] stageColor_CPU;
    [SerializeField] tk2dSprite TargetMarker = null;

    [SerializeField] tk2dSprite FloorTexture = null;
    public Color[] FloorColor;
    
    public tk2dSprite DummyBall_Cursor; 
    public tk2dSprite OKButton_Cursor; 
    public tk2dSprite OKButton_Button;
    public PlayerIconAch CursorAch;
    public tk2dButton OKButton_ButtonScript;
    /// <summary>
    /// Stays 0 until the first press during manual placement; while 0 the dialog shows and the
    /// auto-commit timer does not advance.
    /// </summary>
    int TouchCnt;
    public GameObject Dialog;
    float BallSetTimer_Default;
    /// <summary>
    /// Seconds since release over a valid spot; reaching 1 commits the placement.
    /// </summary>
    float BallSetTimer_BallSet;
    [SerializeField] MeshRenderer biriyadoBall_00_JumpBallDamy_Renderer = null;
    [SerializeField] Material[] WhiteBallTextures;

    public bool CPUModeFlg;

    public NineBall_AI NineBall_AI;

    /// <summary>
    /// Design index read from PlayerPrefs; it indexes every table material and colour array.
    /// </summary>
    int desgin;

    public RayScan RayScan;



    void Start() {
        
        // Fills SortHoleAnchor with the six pockets ordered by distance from ball 1.
        HoleSort(BallObj[1]);
        // Applies the lighter break mass before the first shot.
        FirstSchottSet();
        SaveLoad.data.tempData.shotType = 0;

        // First run plays track 0 and marks setup done. Later runs advance the stored number and
        // wrap after 2, e.g. stored 1 plays 2, and stored 2 plays 0.
        if (PlayerPrefs.GetInt("NineBallBGM_InitialSetting", 0) == 0)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_NineBall_" + 0.ToString(),true);
            PlayerPrefs.SetInt("NineBallBGM_No", 0);
            PlayerPrefs.SetInt("NineBallBGM_InitialSetting", 1);
        }
        else
        {
            int BGM_No = PlayerPrefs.GetInt("NineBallBGM_No", 0);

            if (BGM_No >= 2)
            {
                BGM_No = 0;
            }
            else
            {
                BGM_No++;
            }

            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_NineBall_" + BGM_No.ToString(), true);
            PlayerPrefs.SetInt("NineBallBGM_No", BGM_No);
        }



        // Builds the initial lists. NotLifeObjNumberLog starts at 0, so any ball already flagged
        // dead here sets PocketInFlg.
        BallSearch();

        GameTypeNumber = 0;

        //ロード
        if (PlayerPrefs.GetInt("CPUMode", 0) == 0)
        {
            PlayerNumberPeople = PlayerPrefs.GetInt("People", 2);

            CPUModeFlg = false;
        }
        else
        {
            PlayerNumberPeople = 2;
            CPUModeFlg = true;
        }

        ThisRack = 1;



        //ボールテクスチャセット

        int TextureSet = PlayerPrefs.GetInt("WhiteBallDesign", 0);
        // TextureSet must be a valid index into WhiteBallTextures, and the same skin goes on both
        // the jump-ball mesh and the placement dummy.
        biriyadoBall_00_JumpBallDamy_Renderer.material = WhiteBallTextures[TextureSet];
        WhiteBallDummy.GetComponent<MeshRenderer>().material = WhiteBallTextures[TextureSet];


        //色
        desgin = PlayerPrefs.GetInt("Design", 0);
        poolTableRenderer.material = poolTableTextures[desgin];
        poolTableWallRenderer.material = poolTableTextures[desgin];
        poolTableFrameRenderer.material = poolTableFrameTextures[desgin];
        FloorTexture.color = FloorColor[desgin];
        ballCircle.startColor = stageColor[desgin];
        TargetMarker.color = stageColor[desgin];
        // The OK cursor takes the stage colour at alpha 0, so it starts invisible.
        OKButton_Cursor.color = new Color(stageColor[desgin].r, stageColor[desgin].g, stageColor[desgin].b, 0f);
        DummyBall_Cursor.color =  stageColor[desgin];

        DummyObjStartPosLog = WhiteBallDummy.transform.position;

        // The banner call is wrapped so that a missing ad manager only logs a message and does not
        // abort Start.
        try
        {
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        }
        catch
        {
            Debug.Log("imobileManagerがありません");
        }




    }

    void Update() {
        // Runs every frame. On player 2's turn touch input is switched off and the AI on, and
        // markers use the CPU palette. Otherwise touch input and the player palette are restored.
        if (CPUModeFlg)
        {
            if (CurrentPlayer == 2)
            {
                BallTouchManager.gameObject.SetActive(false);
                NineBall_AI.enabled = true;
                ballCircle.startColor = stageColor_CPU[desgin];
                TargetMarker.color = stageColor_CPU[desgin];
                DummyBall_Cursor.color = stageColor_CPU[desgin];
            }
            else
            {
                BallTouchManager.gameObject.SetActive(true);
                NineBall_AI.enabled = false;
               ballCircle.startColor = stageColor[desgin];
               TargetMarker.color = stageColor[desgin];
               OKButton_Cursor.color = new Color(stageColor[desgin].r, stageColor[desgin].g, stageColor[desgin].b, 0f);
               DummyBall_Cursor.color = stageColor[desgin];
            }
        }
        FirstSchottSet();
        // TimingSearch runs before the rules so that NineBall sees this frame's AllBallStop and
        // ShotFlg.
        TimingSearch();
        switch (GameTypeNumber) {
            //ナインボール
            case 0:
                NineBallRules.NineBall();
                break;
        }
    }

    public void TimingSearch() {

        bool allStopped = true;
        // A single moving ball is enough to reset the stillness timer, so the loop breaks at the
        // first one.
        foreach (BallManager BallManagerArray in BallManager) {
            if (!BallManagerArray.GetComponent<BallManager>().StopFlag) {
                allStopped = false;
                AllBallStop = false;
                TimeCounter = 0;
                break;
            }
        }

        //止まっているとき
        if (allStopped) {
            // With Interval 2, about 120 still frames at 60 fps put the bodies to sleep and set
            // AllBallStop. The counter then restarts, so RigitStopper runs again every further 2
            // still seconds.
            TimeCounter += Time.deltaTime;
            if (TimeCounter > Interval) {
                RigitStopper();
                AllBallStop = true;
                TimeCounter = 0;
            }
        } 


        // Shot launch: clears the per-shot flags, re-arms the post-stop scan, lets the rules judge
        // again and consumes the launch signal so this runs once.
        if (ShotFlg && BallTouchManager.RealLaunchTiming) {
            PocketInFlg = false;
            ShotFlg = false;
            CheckBall = true;
            TimeCounter = 0;
            NineBallRules.JudgmentStopFlg = false;
            BallTouchManager.RealLaunchTiming = false;
        }

        if (!ShotFlg) {
            if (AllBallStop) {
                ShotFlg = true;
            } else if (ShotChanceFlg) {
                ShotChanceFlg = false;
            }
        }


        // Runs once per stop, because CheckBall stays false until the next launch.
        if (AllBallStop && CheckBall) {

            BallSearch();
            
            // Needs at least two live object balls; otherwise NextYoungNumberObjNameLog keeps its
            // older value.
            if (LifeObj.Count>2&& LifeObj[2] != null) {
                NextYoungNumberObjNameLog = LifeObj[2].gameObject.name;
            }
            if (LifeObj.Count > 1) {
                if (LifeObj[1] != null) {
                    YoungNumberObjNameLog = LifeObj[1].gameObject.name;
                }
            }
            NotLifeObjNumberLog = NotLifeObj.Count;
            CheckBall = false;
        }
    }

    /// <summary>
    /// Rebuilds both lists from scratch each call. PocketInFlg is only ever set here; clearing
    /// happens at shot launch.
    /// </summary>
    void BallSearch() {
        LifeObjNumber = 0;
        LifeObj.Clear();
        NotLifeObjNumber = 0;
        NotLifeObj.Clear();
        LifeObj.Add(BallObj[0]);
        //生きてる球と死んだ球のList化
        for (int i = 1; i <= 15; i++) {
            if (BallManager[i].LifeFlg) {
                LifeObj.Add(BallObj[i]);
            } else {
                NotLifeObj.Add(BallObj[i]);
            }
        }

        //ポケットインしたか判定
        if (NotLifeObjNumberLog < NotLifeObj.Count) {
            PocketInFlg = true;
        }
        NotLifeObjNumberLog = NotLifeObj.Count;
    }

    /// <summary>
    /// Manual cue-ball placement. It uses Time.deltaTime and button state, so it must be called
    /// every frame while placement lasts.
    /// </summary>
    public void WhiteBallRelocation() {
        if (dummyHit.InstallationOkFlg) {
            NotBallIcon.SetActive(false);
        } else {
            NotBallIcon.SetActive(true);
        }

        if (TouchCnt == 0) {
            Dialog.SetActive(true);
        }
        else
        {
            Dialog.SetActive(false);
        }

        // Hides the real ball and aim visuals, and disables BallTouchManager so dragging does not
        // aim a shot.
        BallObj[0].SetActive(false);
        WhiteBallDummy.SetActive(true);
        WhiteBallShadow.SetActive(false);
        arrow.SetActive(false);
        GuidLine.SetActive(false);
        BallTouchManager.enabled = false;
        BallManager[0].LifeFlg = true;
        float xMax = 315;
        float zMax = 644;
        float dummyY = 7;

        // The dummy moves by the pointer's world delta since last frame instead of jumping to the
        // pointer.
        Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 diff = mp - beforePos;
        beforePos = mp;
        OKButton_ButtonScript.enabled = dummyHit.InstallationOkFlg;

        // Released: over a valid spot and after at least one touch, the timer runs and commits
        // after 1 second. An invalid spot zeroes both timers. The dummy does not move.
        if (!Input.GetMouseButton(0)) {

            //ボール設置ボタン
            if (dummyHit.InstallationOkFlg) {
                if (TouchCnt != 0) {
                    BallSetTimer_BallSet += Time.deltaTime;
                }
                if (BallSetTimer_Default < 4) {


                    if (BallSetTimer_BallSet >= 1) {
                        BallReInstallationButtonOn();
                    }

                }
            } else {
                BallSetTimer_Default = 0;
                BallSetTimer_BallSet = 0;

            }
            return; 
        }
            // While held, the timers are reset, so the commit always waits a full second after the
            // last release.
            TouchCnt = 1;
            BallSetTimer_Default = 0;
            BallSetTimer_BallSet = 0;

        if (Input.GetMouseButtonDown(0)) {
            TouchCnt++;
            // Zeroing diff on the press frame stops the dummy jumping by the distance the pointer
            // moved while released.
            diff = Vector3.zero;
            BallSetTimer_Default = 0;
            BallSetTimer_BallSet = 0;
        }

        // The x range narrows from 315 to 271 when the dummy's z is at least 610 from centre.
        if (WhiteBallDummy.transform.position.z >= 610) {
            xMax = 271;
            Debug.Log("Xを271に");
        } else if (WhiteBallDummy.transform.position.z <= -610) {
            xMax = 271;
            Debug.Log("Xを271に");
        } else {
            xMax = 315;
            Debug.Log("Xを315に");
        }

        // Example: dummy x 300 plus diff.x 30 gives 330, clamped to 315, or to 271 if z is 620.
        mp.x = Mathf.Clamp(WhiteBallDummy.transform.position.x + diff.x, -xMax, xMax);
        mp.z = Mathf.Clamp(WhiteBallDummy.transform.position.z + diff.z, -zMax, zMax);
        mp.y = dummyY;

        WhiteBallDummy.transform.position = mp;

    }
    /// <summary>
    /// AI placement spread over many frames. First it checks up to four spots stepping from the
    /// target ball along the line to a pocket. Then, unless that found any, it samples random spots
    /// around the target for SearchTime seconds. Finally it moves the dummy to a spot from the best
    /// non-empty tier.
    /// </summary>
    public void WhiteBallRelocation_AI() {
        Debug.Log("白玉配置＿AI");
        if (!BallSetSearch_AICollider.gameObject.activeInHierarchy) {
            BallSetSearch_AICollider.gameObject.SetActive(true);
        }

        BallObj[0].SetActive(false);
        WhiteBallDummy.SetActive(true);
        WhiteBallShadow.SetActive(false);
        arrow.SetActive(false);
        GuidLine.SetActive(false);
        BallTouchManager.enabled = false;
        BallManager[0].LifeFlg = true;

        bool SetPos = false;

        if (!StraightLineSetSearchEnd) {
            Debug.Log("直線配置検知処理突入");
            // Runs once per placement. It anchors StraightLineSetPosMaster on LifeObj[1], the
            // target ball from the last BallSearch, and faces it toward the pocket RayScan picks.
            if (!InitialSettingEnd) {
                testMath++;
                Debug.Log("ソートしたりとか初期化した回数：" + testMath);
                //一番近い穴を探す前にソート
                HoleSort(BallObj[1]);
                //穴ベクトルの元にするから穴と目標球の位置座標を置く、その位置座標をログとして使う
                StraightLineSetPosMaster.transform.position = LifeObj[1].transform.position;
                BallPosLog = LifeObj[1].transform.position;
                StraightLineSetPosMaster.transform.LookAt(RayScan.SetHolecheck().transform);
                InitialSettingEnd = true;
            }

            if (!SetPos) {
                SetPos = true;
                //BallSetSearch_AIColliderは的球から飛ばせるかどうかですので、的球位置に置きます
                StraightLineSetPosMaster.transform.position = BallPosLog;
                BallSetSearch_AICollider.transform.position = SetBallPosObj.transform.position;
            }
            // Waits 0.2 seconds after moving the probe so its overlap result has settled before it
            // is read.
            if (StayTimer < 0.2f) {
                Debug.Log("コライダー判定の安定を待ってます");
                StayTimer += Time.deltaTime;
                return;
            } else {
                if (BallSetSearch_AICollider.InstallationOkFlg) {
                    Debug.Log("判定が安定した後、検知をしてみたら置けることがわかりました。座標:"+ BallSetSearch_AICollider.gameObject.transform.position);
                    // Each valid step is stored in the top tier, and BallPosLog advances so the
                    // next check starts from the accepted spot.
                    BallSetPoint_Point4.Add(BallSetSearch_AICollider.gameObject.transform.position);

                    BallPosLog = SetBallPosObj.transform.position;

                    StayTimer = 0;
                    SetPos = false;

                    // Four straight-line hits end the line phase. Setting Timer to SearchTime ends
                    // random sampling within a frame.
                    if (BallSetPoint_Point4.Count == 4) {
                        Timer = SearchTime;
                        StraightLineSetSearchEnd = true;
                        BallSetSearch_AICollider.InstallationOkFlg = true;
                    }
                } else {
                    // The first invalid step also ends the line phase. With no hits Timer stays 0,
                    // so the full random search runs.
                    if (BallSetPoint_Point4.Count > 0) {
                        Timer = SearchTime;
                    }

                    StayTimer = 0;
                    SetPos = false;

                    StraightLineSetSearchEnd = true;
                    BallSetSearch_AICollider.InstallationOkFlg = true;
                }
            }
        }

        //探索時間
        if (Timer <= SearchTime && StraightLineSetSearchEnd) {
            Timer += Time.deltaTime;
            float xMax = 315;
            float zMax = 644;
            float dummyY = 7;

            Vector3 mp = LifeObj[1].transform.position;

            if (WhiteBallDummy.transform.position.z >= 610) {
                xMax = 271;
                Debug.Log("Xを271に");
            } else if (WhiteBallDummy.transform.position.z <= -610) {
                xMax = 271;
                Debug.Log("Xを271に");
            } else {
                xMax = 315;
                Debug.Log("Xを315に");
            }

            // Example: target x 100 with SetBallRange 250 samples x from -150 to 351, and the
            // clamp trims it to 315.
            mp.x = Mathf.Clamp(LifeObj[1].transform.position.x + UnityEngine.Random.Range(-SetBallRange, SetBallRange + 1), -xMax, xMax);
            mp.z = Mathf.Clamp(LifeObj[1].transform.position.z + UnityEngine.Random.Range(-SetBallRange, SetBallRange + 1), -zMax, zMax);
            mp.y = dummyY;

            // The probe is moved only after evaluation, so each check reads the spot set by the
            // previous sample, 0.015 seconds earlier.
            if (StayTimer < 0.015f) {
                StayTimer += Time.deltaTime;
                return;
            } else {
                // Ranks the probed spot. A blocked aim line goes to tier 0. No pocket within
                // SetBallRange of the target gives tier 1. A nearby pocket whose direction matches
                // the aim line in x and z sign gives tier 2, and within 0.025 on each axis tier 3.
                // Mismatched signs store nothing.
                if (BallSetSearch_AICollider.InstallationOkFlg) {
                    if (!NineBall_AI.RayScan.Obstacle) {
                        // The call also writes Target_Hole_Vec, which the sign tests below read,
                        // so it must stay before them.
                        if (HoleSearchClose_MinimumRange(LifeObj[1]) != null) {//近くに穴があるとき
                            Vector3 Line = NineBall_AI.RayScan.gameObject.transform.forward; //エイミングラインベクトルを取得している
                            bool sameSignX = false;//計算チェック2回目用フラグ
                            bool sameSignZ = false;//計算チェック３回目用フラグ

                            if(Target_Hole_Vec.x < 0 && Line.x < 0 || Target_Hole_Vec.x > 0 && Line.x > 0) {
                                sameSignX = true;
                            }
                            if(Target_Hole_Vec.z < 0 && Line.z < 0 || Target_Hole_Vec.z > 0 && Line.z > 0) {
                                sameSignZ = true;
                            }
                            
                            if(sameSignX && sameSignZ) {
                                bool closeX = false; //X軸の数値チェック３回目用フラグ
                                bool closeZ = false; //Z軸の数値チェック３回目用フラグ

                                if(Target_Hole_Vec.x - 0.025f <= Line.x && Target_Hole_Vec.x + 0.025f >= Line.x) {
                                    closeX = true;
                                }
                                if(Target_Hole_Vec.z - 0.025f <= Line.z && Target_Hole_Vec.z + 0.025f >= Line.z) {
                                    closeZ = true;
                                }

                                if(closeX && closeZ) {
                                    BallSetPoint_Point3.Add(BallSetSearch_AICollider.gameObject.transform.position);
                                    Debug.Log("サーチボールと的球のベクトルとポケットと的球のベクトルがほぼ同じ:3点検索");
                                }else {
                                    BallSetPoint_Point2.Add(BallSetSearch_AICollider.gameObject.transform.position);
                                    Debug.Log("サーチボールと的球のベクトルとポケットと的球のベクトルの符号が同じ:2点検索");
                                }
                            }

                            Debug.Log("穴に近いオブジェクト有り:" + HoleSearchClose_MinimumRange(LifeObj[1]).name);
                        } else {
                            BallSetPoint_Point1.Add(BallSetSearch_AICollider.gameObject.transform.position);
                            Debug.Log("置けてなおかつ直線で飛ばせる:1点検索");
                        }
                    } else {
                        //配置ランダム点検索用配列にポジションを代入
                        BallSetPoint_Point0.Add(BallSetSearch_AICollider.gameObject.transform.position);
                        Debug.Log("置ける:0点");
                    }

                } else {
                    Debug.Log("置けない:論外");
                }
                BallSetSearch_AICollider.transform.position = mp;
                StayTimer = 0;
            }

        } else {
            // Hides the probe and moves to a spot from the highest non-empty tier. If every tier
            // is empty, no placement starts.
            if (Timer >= SearchTime) {
                BallSetSearch_AICollider.gameObject.SetActive(false);
                if (BallSetPoint_Point4.Count > 0) {
                    DummyWhiteBallSet_AI(BallSetPoint_Point4);
                    Debug.Log("4点の配列からランダムで選択");
                } else if (BallSetPoint_Point3.Count > 0) {
                    DummyWhiteBallSet_AI(BallSetPoint_Point3);
                    Debug.Log("3点の配列からランダムで選択");
                } else if (BallSetPoint_Point2.Count > 0) {
                    DummyWhiteBallSet_AI(BallSetPoint_Point2);
                    Debug.Log("２点の配列からランダムで選択");
                } else if(BallSetPoint_Point1.Count > 0) {
                    DummyWhiteBallSet_AI(BallSetPoint_Point1);
                    Debug.Log("１点の配列からランダムで選択");
                }else if (BallSetPoint_Point0.Count > 0) {
                    DummyWhiteBallSet_AI(BallSetPoint_Point0);
                    Debug.Log("０点の配列からランダムで選択");
                }
            }
        }
    }

    /// <summary>
    /// Called every frame once sampling ends. The first call creates a target object at a random
    /// entry and hands it to Splitemove on the dummy. Placement commits when Splitemove reports
    /// arrival. The int Range excludes the max, so indices run from 0 to Count-1.
    /// </summary>
    public void DummyWhiteBallSet_AI(List<Vector3> BallSetPoint_Point){
        if (!SetComplete) {
            GameObject InstantTarget = new GameObject("InstantTarget");
            InstantTarget.transform.position = BallSetPoint_Point[UnityEngine.Random.Range(0, BallSetPoint_Point.Count)];
            WhiteBallDummy.GetComponent<Splitemove>().enabled = true;
            WhiteBallDummy.GetComponent<Splitemove>().target = InstantTarget;
            SetComplete = true;
        }
        if (WhiteBallDummy.GetComponent<Splitemove>().ArrivalFlg){
            BallReInstallationButtonOn();
            WhiteBallRelocation_AI_Reset();

        }
    }

    /// <summary>
    /// Clears all AI placement state so the next placement starts again from the line phase; the
    /// temporary target is found by name.
    /// </summary>
    public void WhiteBallRelocation_AI_Reset() {
        WhiteBallDummy.GetComponent<Splitemove>().enabled = false;
        WhiteBallDummy.GetComponent<Splitemove>().ArrivalFlg = false;
        Destroy(GameObject.Find("InstantTarget"));
        BallSetSearch_AICollider.gameObject.SetActive(false);
        SetComplete = false;
        InitialSettingEnd = false;
        StraightLineSetSearchEnd = false;
        BallSetPoint_Point0.Clear();
        BallSetPoint_Point1.Clear();
        BallSetPoint_Point2.Clear();
        BallSetPoint_Point3.Clear();
        BallSetPoint_Point4.Clear();
        BallSetSearch_AICollider.InstallationOkFlg = true;
        Timer = 0;
    }


    /// <summary>
    /// Used both as the random sampling radius and as the pocket proximity radius.
    /// </summary>
    public float SetBallRange = 250f;
    public float SearchTime = 3f;
    //ボール配置判定記録配列
    public List<Vector3> BallSetPoint_Point0 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point1 = new List<Vector3>();//的球から真っ直ぐ打てる
    public List<Vector3> BallSetPoint_Point2 = new List<Vector3>();//的球にエイミングラインが同じ軸
    public List<Vector3> BallSetPoint_Point3 = new List<Vector3>();//的球が向いている的球本体の角度と穴と的球本体の角度が軸が同じ
    public List<Vector3> BallSetPoint_Point4 = new List<Vector3>();//穴とエイミングライン角度が同じ
    Vector3 BallPosLog = Vector3.zero;


    public GameObject[] HoleAnchor = new GameObject[6];
    /// <summary>
    /// Unit direction from a ball to the pocket last chosen by a hole search.
    /// </summary>
    public Vector3 Target_Hole_Vec = Vector3.zero;

    public float HoleDistance;
    float HoleDistanceLog;
    bool InitialLogSet;

    /// <summary>
    /// ホールの近さ検索する距離
    /// </summary>
    float[] DistanceArray = new float[6];
    public GameObject[] SortHoleAnchor = new GameObject[6];

    /// <summary>
    /// Checks the pockets from index 5 down to 0, and each one within SetBallRange overwrites the
    /// result. It returns the lowest-index pocket in range, not the nearest. Example: pockets 1 and
    /// 4 in range returns pocket 1. It returns null when none is in range, leaving Target_Hole_Vec
    /// unchanged.
    /// </summary>
    public GameObject HoleSearchClose_MinimumRange(GameObject Ball) {
        GameObject HoleSearch = null;
        for (int i = HoleAnchor.Length - 1; i >= 0; i--) {
            Debug.Log("HoleAnchorLen:" + i);
            HoleDistance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
            if (HoleDistance <= SetBallRange) {
                Debug.Log("HoleDistance:" + HoleDistance);
                Target_Hole_Vec = (HoleAnchor[i].transform.position - Ball.transform.position).normalized;
                HoleSearch = HoleAnchor[i];
            }
        }
        return HoleSearch;
    }
    /// <summary>
    /// 一番近い穴
    /// </summary>
    public GameObject HoleSearchClose_AllRange(GameObject Ball) {
        GameObject HoleSearch = null;
        // The first distance seeds the log. Later distances that are less or equal replace it, so
        // ties go to the lower index. InitialLogSet is cleared at i 0 so the next call seeds
        // afresh.
        for (int i = HoleAnchor.Length - 1; i >= 0; i--) {
            float Dis = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
            if (!InitialLogSet) {
                HoleDistanceLog = Dis;
                InitialLogSet = true;
            }
            if (Dis <= HoleDistanceLog) {
                Target_Hole_Vec = (HoleAnchor[i].transform.position - Ball.transform.position).normalized;
                HoleSearch = HoleAnchor[i];
                HoleDistanceLog = Dis;
            }
            if (i == 0) {
                InitialLogSet = false;
            }
        }
        return HoleSearch;
    }

    /// <summary>
    /// Sorts the distances ascending, then maps each pocket back to its slot by exact float match.
    /// If two pockets tie, both write the same slot and one slot keeps its previous occupant.
    /// </summary>
    public void HoleSort(GameObject Ball) {
        for (int i = HoleAnchor.Length - 1; i >= 0; i--) {
            DistanceArray[i] = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
        }
        Array.Sort(DistanceArray);
        for (int i = DistanceArray.Length - 1; i >= 0; i--) {
            float Distance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
            if (Distance == DistanceArray[0]) {
                SortHoleAnchor[0] = HoleAnchor[i];
            } else if (Distance == DistanceArray[1]) {
                SortHoleAnchor[1] = HoleAnchor[i];
            } else if (Distance == DistanceArray[2]) {
                SortHoleAnchor[2] = HoleAnchor[i];
            } else if (Distance == DistanceArray[3]) {
                SortHoleAnchor[3] = HoleAnchor[i];
            } else if (Distance == DistanceArray[4]) {
                SortHoleAnchor[4] = HoleAnchor[i];
            } else if (Distance == DistanceArray[5]) {
                SortHoleAnchor[5] = HoleAnchor[i];
            }
        }

    }

    /// <summary>
    /// false dims both cursor and button to half alpha and disables CursorAch. true makes the
    /// button opaque and re-enables CursorAch but leaves the cursor alpha as it was.
    /// </summary>
    public void OKButtonActive(bool ActiveFlg) {
        switch (ActiveFlg) {
            case false: {
                OKButton_Cursor.color = new Color(OKButton_Cursor.color.r,
                                                       OKButton_Cursor.color.g,
                                                       OKButton_Cursor.color.b,
                                                       0.5f);

                OKButton_Button.color = new Color(1f, 1f, 1f, 0.5f);
                CursorAch.enabled = false;
                break;
            }

            case true: {
                OKButton_Button.color = new Color(1f, 1f, 1f, 1f);
                CursorAch.enabled = true;
                break;
            }
        }
    }


    /// <summary>
    /// 1.白球配置
    /// </summary>
    public void BallReInstallationButtonOn() {


        // Commits placement. It hides the OK visuals, resets the placement timers, stops the cue
        // ball and puts it where the dummy is, then parks the dummy at its start position.
        Debug.Log("白球を配置せよ");

        OKButton_Cursor.color = new Color(OKButton_Cursor.color.r,
                                                       OKButton_Cursor.color.g,
                                                       OKButton_Cursor.color.b,
                                                       0f);

        OKButton_Button.color = new Color(1f, 1f, 1f, 0f);

        TouchCnt = 0;
        BallSetTimer_Default = 0;
        BallSetTimer_BallSet = 0;
        Dialog.SetActive(false);
        BallTouchManager.enabled = true;
        BallObj[0].transform.rigidbody.angularVelocity = new Vector3 (0,0,0);
        BallObj[0].transform.rigidbody.velocity = new Vector3(0, 0, 0);
        BallObj[0].transform.position = WhiteBallDummy.transform.position;

        BallManager[0].LifeFlg = true;
        BallManager[0].StopBall = true;
        WhiteBallDummy.SetActive(false);
        BallObj[0].transform.localEulerAngles = new Vector3(270, 0, 0);
        BallObj[0].SetActive(true);
        // The shadow must be positioned before the dummy is moved back to its start.
        WhiteBallShadow.transform.position = WhiteBallDummy.transform.position;
        WhiteBallShadow.SetActive(true);
        arrow.SetActive(true);
        GuidLine.SetActive(true);
        WhiteBallDummy.transform.position = DummyObjStartPosLog;

        switch (GameTypeNumber) {
            //ナインボール
            case 0:
                // With ball 9 already pocketed only EventState resets; otherwise GameState also
                // returns to 1.
                if (!BallManager[9].LifeFlg) {
                    NineBallRules.EventState = 0;
                } else {
                    NineBallRules.GameState = 1;
                    NineBallRules.EventState = 0;
                }
                break;

            case 1:
                OnePocketRules.GameState = 0;
                OnePocketRules.EventState = 0;
                break;
        }


    }

    /// <summary>
    /// Sleeps each live ball's rigidbody in list order, stopping at the first ball flagged holeOn.
    /// Earlier balls stay asleep and that ball and later ones stay awake.
    /// </summary>
    void RigitStopper() {
        if (LifeObj.Count < 1) {
            return;
        }
        for (int i = 0; i <LifeObj.Count; i++) {
            if (LifeObj[i].GetComponent<BallManager>().holeOn) {
                return;
            }
            LifeObj[i].rigidbody.Sleep();
        }

    }

    /// <summary>
    /// StayTimer is the settle wait shared by both AI phases; Timer measures the random sampling
    /// phase.
    /// </summary>
    float StayTimer;
    float Timer;

    /// <summary>
    /// Restores the cue ball and aim visuals in place without moving it to the dummy, zeroes its
    /// drag and leaves rule state untouched.
    /// </summary>
    public void WhiteBallPlacementQuickReset() {
        BallObj[0].transform.rigidbody.angularVelocity = new Vector3(0, 0, 0);
        BallObj[0].transform.rigidbody.velocity = new Vector3(0, 0, 0);
        (BallObj[0].transform.rigidbody).drag = 0;
        BallManager[0].LifeFlg = true;
        BallManager[0].StopBall = true;
        WhiteBallDummy.SetActive(false);
        BallObj[0].SetActive(true);
        WhiteBallShadow.SetActive(true);
        arrow.SetActive(true);
        GuidLine.SetActive(true);
        WhiteBallDummy.transform.position = DummyObjStartPosLog;


    }

    bool SetComplete;
    /// <summary>
    /// Probe whose InstallationOkFlg tells whether the spot under it accepts the cue ball.
    /// </summary>
    public DummyHit BallSetSearch_AICollider;


    public GameObject StraightLineSetPosMaster;
    bool StraightLineSetSearchEnd;
    public bool InitialSettingEnd;
    public GameObject SetBallPosObj;
    public bool BallMassNormalSet;
    int testMath;
    /// <summary>
    /// Runs every frame. While ShotNumber is at most 1, balls 1 to 9 get 0.13 - 0.05 = 0.08 mass.
    /// At ShotNumber 2 they return to 0.13 once, latched by BallMassNormalSet. The cue ball and
    /// balls 10 to 15 are never changed.
    /// </summary>
    public void FirstSchottSet()
    {
        if (BallTouchManager.ShotNumber <= 1)
        {
            for (int i = 1; i <= 9; i++)
            {
                BallObj[i].gameObject.GetComponent<Rigidbody>().mass = BallMass - MinusMass;
            }
        }
        else if (!BallMassNormalSet && BallTouchManager.ShotNumber == 2)
        {
            for (int i = 1; i <= 9; i++)
            {
                BallObj[i].gameObject.GetComponent<Rigidbody>().mass = BallMass;
            }
            BallMassNormalSet = true;
        }
    }

    public float BallMass = 0.13f;
    public float MinusMass = 0.05f;
}
