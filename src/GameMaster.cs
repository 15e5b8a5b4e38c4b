/*
 * Runs a billiards table for nine-ball, eight-ball and one-pocket. Each frame it gives control to
 * the touch input or to a CPU player, sets object-ball mass around the opening shots and tracks
 * when every ball has stopped, then calls the rule object for the chosen game type. After each
 * shot it rebuilds the lists of balls still on the table and of pocketed balls, which the rules
 * and AI read through the public fields. Cue-ball placement goes through a dummy ball: the player
 * drags and confirms it, or the CPU samples, grades and steers it to a spot. Both routes end in
 * BallReInstallationButtonOn, which moves the real ball there.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMaster : MonoBehaviour
{
    #region Variable

    /// <summary>
    /// Index 0 is the ball that the white-ball dummy stands in for during placement; BallSearch
    /// scans indices 1 to 15. BallManager uses the same indices, so both arrays must stay aligned.
    /// </summary>
    public GameObject[] BallObj = new GameObject[16];
    public BallManager[] BallManager = new BallManager[16];

    public bool ChallengeMode = false;

    //0 = NineBall, 1 = EightBall, 2 = OnePocket
    public int GameTypeNumber = 0;

    //true = Ready    
    public bool ShotFlg = false;

    public int LifeObjNumber;
    /// <summary>
    /// Rebuilt by BallSearch: element 0 is always BallObj[0], followed by live balls 1 to 15 in
    /// ascending number, so LifeObj[1] is the lowest-numbered ball on the table.
    /// </summary>
    public List<GameObject> LifeObj = new List<GameObject>();

    public int NotLifeObjNumber;
    public List<GameObject> NotLifeObj = new List<GameObject>();

    public int StopBallCnt;

    /// <summary>
    /// Set after the balls stop: LifeObj[1]'s name in nine-ball, or the eight-ball AI target's name
    /// otherwise; the next name is LifeObj[2]'s.
    /// </summary>
    public string YoungNumberObjNameLog;
    public string NextYoungNumberObjNameLog;

    /// <summary>
    /// Pocketed-ball count from the previous BallSearch; a larger current count sets PocketInFlg.
    /// </summary>
    public int NotLifeObjNumberLog;

    //Set to Unity
    public BallTouchManager BallTouchManager;

    public bool GameStartFlg;

    public bool YoungNumberObjNameLogHit;

    //true when a ball was pocketed since the last shot
    public bool PocketInFlg = false;

    public bool ShotChanceFlg = true;

    public int[] FoulCount = new int[3];
    public int[] RackCount = new int[3];

    public int PlayerNumberPeople;

    //Rack allocation.
    public int ThisRack = 0;

    /// <summary>
    /// With CPUModeFlg set, the value 2 means the CPU's turn in Update; any other value gives
    /// control to the touch input.
    /// </summary>
    public int CurrentPlayer = 2;

    public NineBallRules NineBallRules;

    public EightBallRules EightBallRules;

    public OnePocketRules OnePocketRules;

    public GameObject arrow;
    public GameObject GuidLine;

    //White balls can be arranged.
    public GameObject OKButton_SpriteMaster;
    public GameObject OKButton;
    /// <summary>
    /// Set by each launched shot and cleared once the post-shot ball lists have been rebuilt, so
    /// that rebuild runs once per stop.
    /// </summary>
    bool CheckBall = true;

    //Objects for making ball settings.
    public GameObject WhiteBallDummy;

    //Not ball icon (point to the position with priority)
    public GameObject NotBallIcon;

    public bool WhiteBallHit = false;

    public RaycastHit HitPosObj;
    public DummyHit dummyHit;

    /// <summary>
    /// World pointer position from the previous frame; it is updated every frame, so drag deltas
    /// measure movement since the last frame.
    /// </summary>
    Vector3 beforePos = Vector3.zero;

    public Vector3 DummyObjStartPosLog;

    //【走査線】加工
    public GameObject WhiteBallShadow;

    /// <summary>
    /// Seconds that every ball must report stopped without interruption before AllBallStop is set.
    /// </summary>
    float Interval = 2.0f;

    //Confirm the ball state
    public GameObject ActiveFalseBalls;

    /// <summary>
    /// Stays true until any ball reports moving again in TimingSearch.
    /// </summary>
    public bool AllBallStop;

    float TimeCounter = 0.0f;

    //1 once the dummy ball was dragged
    int TouchCnt = 0;

    # region ul

    public GameObject Dialog;

    Vector3 okButtonPos;

    # endregion
    float BallSetTimer_Default = 0.0f;
    float BallSetTimer_BallSet = 0.0f;

    //-------------------------------------------

    [SerializeField]
    private Material[] poolTableTextures;

    [SerializeField]
    private Material[] poolTableFrameTextures;

    [SerializeField]
    private MeshRenderer poolTableRenderer;

    [SerializeField]
    private MeshRenderer poolTableWallRenderer;

    [SerializeField]
    private MeshRenderer poolTableFrameRenderer;

    [SerializeField]
    private ParticleSystem ballCircle;

    [SerializeField]
    private ParticleSystem ballCircle_CPU;

    public Color[] stageColor;
    public Color[] stageColor_CPU;

    [SerializeField]
    private tk2dSprite TargetMarker;

    [SerializeField]
    private tk2dSprite FloorTexture;
    public Color[] FloorColor;

    public tk2dSprite DummyBall_Cursor;
    public tk2dSprite OKButton_Button;

    public PlayerIconAch CursorAch;
    public tk2dButton OKButton_ButtonScript;

    [SerializeField]
    private MeshRenderer biriyadoBall_00_JumpBallDamy_Renderer;

    [SerializeField]
    private Material[] WhiteBallTextures;

    //----[CPU Setting]-------------------

    // 1P vs CPU Mode
    public bool CPUModeFlg = false;
    public NineBall_AI NineBall_AI;
    public EightBall_AI EightBall_AI;

    /// <summary>
    /// Table design index read from PlayerPrefs; it indexes the material and colour arrays, so each
    /// of them needs an entry for every stored design.
    /// </summary>
    int desgin = 0;

    float TimeCount = 0.0f;

    public RayScan RayScan;

    /// <summary>
    /// Timer paces the random phase of the CPU placement search; StayTimer spaces out the samples;
    /// SetComplete makes the dummy's target be created only once per placement.
    /// </summary>
    float Timer = 0.0f;
    float StayTimer = 0.0f;
    bool SetComplete = false;

    // 【アップデート】ボール配置位置を探す当たり判定
    public DummyHit BallSetSearch_AICollider;

    // 【アップデート】直線設定ポイント（設定）
    public GameObject StraightLineSetPosMaster;

    // 【アップデート】ナインボール探索終了
    bool NineBallSearchEnd = false;

    // 【アップデート】直線上の配置探索終了
    public bool StraightLineSetSearchEnd = false;

    // 【アップデート】初期配置終了
    public bool InitialSettingEnd = false;

    // 【アップデート】ボール配置点（ポジションオブジェクト）
    public GameObject SetBallPosObj;

    int testMath = 0;

    //control the distance.
    public float HoleDistance;
    /// <summary>
    /// Running minimum for HoleSearchClose_AllRange; InitialLogSet makes the first hole checked
    /// seed it.
    /// </summary>
    float HoleDistanceLog;
    bool InitialLogSet = false;

    /// <summary>
    /// Latches once the object balls get their normal mass back on the second shot.
    /// </summary>
    public bool BallMassNormalSet;

    // 【修正】長方形のサイズを変更追加
    public float SetBallRange = 250;
    /// <summary>
    /// Seconds of random sampling. SetBallRange is used both as the random offset around the target
    /// and as the hole radius in HoleSearchClose_MinimumRange.
    /// </summary>
    public float SearchTime = 3.0f;
    /// <summary>
    /// Candidate cue-ball spots graded by the CPU search. 0: the path to the target is blocked. 1:
    /// clear, but no hole is near the target. 2: the aim roughly matches a near hole. 3: the aim
    /// closely matches it. 4: spots stepped along the target-to-hole line. Selection takes the
    /// highest non-empty grade.
    /// </summary>
    public List<Vector3> BallSetPoint_Point0 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point1 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point2 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point3 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point4 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point5 = new List<Vector3>();
    /// <summary>
    /// Position where the line-stepping search anchors StraightLineSetPosMaster for its next step.
    /// </summary>
    Vector3 BallPosLog = Vector3.zero;

    //Anchors of the six pockets.
    public GameObject[] HoleAnchor = new GameObject[6];

    public Vector3 Target_Hole_Vec = Vector3.zero;
    /// <summary>
    /// Scratch buffer that HoleSort sorts in place; it holds distances, not hole order.
    /// </summary>
    float[] DistanceArray = new float[6];

    /// <summary>
    /// Filled by HoleSort, nearest hole first.
    /// </summary>
    public GameObject[] SortHoleAnchor = new GameObject[6];

    [SerializeField]
    private tk2dSprite[] TargetMarker_EightBall = new tk2dSprite[7];

    //1P vs 1P = 2
    //1P vs CPU = 1
    int CPU = 1;
    /// <summary>
    /// Seconds the confirmed-but-idle dummy waits before the ball is placed automatically.
    /// </summary>
    float MaxTime = 10f;

    /// <summary>
    /// With these defaults, object balls weigh 0.13 - 0.05 = 0.08 before the second shot, then
    /// 0.13.
    /// </summary>
    public float BallMass = 0.13f;
    public float MinusMass = 0.05f;

    #endregion
    #region Mono

    void Start()
    {
        // Before anything else, the pockets are ranked against ball 1 and the opening-shot masses
        // are applied.
        OKButton_SpriteMaster.SetActive(false);


        //Sort so hole Anchor is closest to the target ball.
        HoleSort(BallObj[1]);


        //First Shot
        FirstSchottSet();


        //ShotType release
        SaveLoad.data.tempData.shotType = 0;



        #region BGM

        //BGM Initial Setting
        if (PlayerPrefs.GetInt("NineBallBGM_InitialSetting", 0) == 0)
        {
            // First run: track 0 plays and 0 is stored, so the next run moves on to track 1.
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_NineBall_" + 0.ToString(), true);


            //0 SET
            PlayerPrefs.SetInt("NineBallBGM_No", 0);


            //Initial Setting End
            PlayerPrefs.SetInt("NineBallBGM_InitialSetting", 1);
        }

        //2回目以降
        else
        {
            // The stored track number cycles 0, 1, 2, 0: a stored 2 wraps to 0; otherwise it goes
            // up by one and is saved for the next run.
            int BGMNumber = PlayerPrefs.GetInt("NineBallBGM_No", 0);


            //Add BGM Number
            if (BGMNumber >= 2)
            {
                //0 SET
                BGMNumber = 0;
            }

            //2未満なら数字足していく
            else
            {
                //number increase
                BGMNumber += 1;
            }


            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_NineBall_" + BGMNumber.ToString(), true);
            PlayerPrefs.SetInt("NineBallBGM_No", BGMNumber);
        }

        #endregion



        // Runs while NotLifeObjNumberLog is still 0, so any ball already not live at start sets
        // PocketInFlg.
        BallSearch();

        GameTypeNumber = PlayerPrefs.GetInt("GameTypeNumber", 0);

        //--------------------

        //1P vs CPU Dynamic Setting
        if (PlayerPrefs.GetInt("CPUMode", 0) == 0)
        {
            // Any non-zero CPUMode forces a two-player game with player 2 run by the CPU;
            // otherwise the stored people count (default 2) is used.
            PlayerNumberPeople = PlayerPrefs.GetInt("People", 2);

            CPUModeFlg = false;
        }
        else
        {
            PlayerNumberPeople = 2;

            CPUModeFlg = true;
        }

        //--------------------

        ThisRack = 1;

        // The stored design number indexes WhiteBallTextures directly and is applied to both the
        // jump-ball dummy renderer and the placement dummy.
        int whiteBallDesign = PlayerPrefs.GetInt("WhiteBallDesign", 0);
        biriyadoBall_00_JumpBallDamy_Renderer.material = WhiteBallTextures[whiteBallDesign];
        WhiteBallDummy.GetComponent<MeshRenderer>().material = WhiteBallTextures[whiteBallDesign];

        // 【修正】納品時にデザインＮｏ．変更
        desgin = PlayerPrefs.GetInt("Design", 0);
        poolTableRenderer.material = poolTableTextures[desgin];
        poolTableWallRenderer.material = poolTableTextures[desgin];
        poolTableFrameRenderer.material = poolTableFrameTextures[desgin];
        FloorTexture.color = FloorColor[desgin];
        ballCircle.startColor = stageColor[desgin];

        ballCircle_CPU.startColor = stageColor_CPU[desgin];

        // Nine-ball uses the single target marker and eight-ball uses its seven markers; other
        // game types keep their marker colours.
        switch (GameTypeNumber)
        {
            case 0:
                TargetMarker.color = stageColor[desgin];

                break;
            case 1:
                for (int i = TargetMarker_EightBall.Length - 1; i >= 0; i--)
                {
                    TargetMarker_EightBall[i].color = stageColor[desgin];
                }

                break;
        }


        // The dummy's scene position is stored so placement can return it there after each drop.
        DummyBall_Cursor.color = stageColor[desgin];



        //Defined start position of White Ball Ghost Object.
        DummyObjStartPosLog = WhiteBallDummy.transform.position;



        // Any exception from showing the banner is swallowed so that Start still finishes.
        try
        {
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        }
        catch
        {
        }
    }

    void Update()
    {
        if (CPUModeFlg == true)
        {
            // Runs every frame during the CPU's turn: touch input is switched off, only the AI
            // matching the game type is enabled, and markers take the CPU colours.
            if (CurrentPlayer == 2)
            {
                //Stop being able to operate.
                this.BallTouchManager.gameObject.SetActive(false);

                //Enable CPU Script
                this.EightBall_AI.enabled = GameTypeNumber == 1;
                this.NineBall_AI.enabled = GameTypeNumber == 0;

                switch (GameTypeNumber)
                {
                    case 0:
                        TargetMarker.color = stageColor_CPU[desgin];
                        break;
                    case 1:
                        for (int i = TargetMarker_EightBall.Length - 1; i >= 0; i--)
                        {
                            TargetMarker_EightBall[i].color = stageColor_CPU[desgin];
                        }
                        break;
                }

                DummyBall_Cursor.color = stageColor_CPU[desgin];
            }
            else
            {
                //ユーザ操做可能に
                this.BallTouchManager.gameObject.SetActive(true);

                // On the human's turn both AIs are switched off and the eight-ball AI is reset
                // every frame, so the CPU starts its search fresh on its next turn.
                this.EightBall_AI.enabled = false;
                this.NineBall_AI.enabled = false;

                // Resets the CPU's target search (also used for its ball in hand) when the human takes over.
                this.EightBall_AI.Reset();

                switch (GameTypeNumber)
                {
                    case 0:
                        TargetMarker.color = stageColor[desgin];
                        break;
                    case 1:
                        for (int i = TargetMarker_EightBall.Length - 1; i >= 0; i--)
                        {
                            TargetMarker_EightBall[i].color = stageColor[desgin];
                        }
                        break;
                }

                DummyBall_Cursor.color = stageColor[desgin];
            }
        }


        //--------


        //First Shot
        FirstSchottSet();


        //How much the ball is stopped.
        TimingSearch();


        //Game rules.
        switch (GameTypeNumber)
        {
            // Rules are evaluated every frame after the stop timing, so they see this frame's
            // AllBallStop and ShotFlg.
            case 0:
                this.NineBallRules.NineBall();

                break;
            case 1:
                this.EightBallRules.EightBall();

                break;
            case 2:
                this.OnePocketRules.OnePocket();

                break;
        }
    }

    #endregion
    #region Method

    //How much the ball is stopped.
    public void TimingSearch()
    {
        // Any single ball with StopFlag false makes AllBallStop false and restarts the stop timer
        // at once.
        bool BallStop = true;


        //Confirm the ball rigid body
        foreach (BallManager BallManagerSc in this.BallManager)
        {
            // One moving ball clears AllBallStop and the timer at once.
            if (BallManagerSc.GetComponent<BallManager>().StopFlag == false)
            {
                BallStop = false;
                AllBallStop = false;
                TimeCounter = 0.0f;

                break;
            }
        }



        if (BallStop == true)
        {
            // Example: with Interval 2, balls still for 2.1 s in a row trigger RigitStopper and
            // set AllBallStop; a move at 1.9 s resets the count to 0.
            TimeCounter += Time.deltaTime;

            if (TimeCounter > Interval)
            {
                //Put the balls to sleep
                RigitStopper();

                AllBallStop = true;

                TimeCounter = 0.0f;
            }
        }


        //Is it OK to shoot?
        if (ShotFlg && this.BallTouchManager.RealLaunchTiming == true)
        {
            // A launched shot clears the pocket flag and arms CheckBall, so the lists are rebuilt
            // after this shot's balls stop.
            PocketInFlg = false;

            //shoot
            ShotFlg = false;

            CheckBall = true;

            TimeCounter = 0.0f;

            // Nine-ball and eight-ball rules are reopened for judging; one-pocket has no flag to
            // clear here.
            switch (GameTypeNumber)
            {
                case 0:
                    this.NineBallRules.JudgmentStopFlg = false;
                    break;
                case 1:
                    this.EightBallRules.JudgmentStopFlg = false;
                    break;
            }

            // The launch signal is consumed, so one launch is handled once.
            this.BallTouchManager.RealLaunchTiming = false;
        }


        // ShotFlg returns to true only after AllBallStop; ShotChanceFlg is cleared the first time
        // balls are seen moving while a shot is not allowed.
        if (ShotFlg == false)
        {
            //If all balls are stopped.
            if (AllBallStop == true)
            {
                //Shot OK.
                ShotFlg = true;
            }
            else
            {
                if (ShotChanceFlg == true)
                {
                    ShotChanceFlg = false;
                }
            }
        }

        if (AllBallStop == true && CheckBall == true)
        {
            //Collect & Store Balls.
            BallSearch();


            // Index 2 exists only when at least two object balls are live, so the next-lowest name
            // is logged only then.
            if (LifeObj.Count > 2)
            {
                if (LifeObj[2] != null)
                {
                    NextYoungNumberObjNameLog = LifeObj[2].gameObject.name;
                }
            }

            if (LifeObj.Count > 1)
            {
                // Nine-ball logs the lowest live ball. Other modes log the eight-ball AI's target
                // and skip logging while it has none.
                if (GameTypeNumber == 0 || this.EightBall_AI.Target != null)
                {
                    YoungNumberObjNameLog = GameTypeNumber == 0 ? LifeObj[1].gameObject.name : this.EightBall_AI.Target.gameObject.name;
                }
            }


            NotLifeObjNumberLog = NotLifeObj.Count;

            // Cleared so the rebuild and logging run once per stop, until the next launch sets
            // CheckBall again.
            CheckBall = false;
        }
    }

    //Collect all the determined balls and store them. 
    void BallSearch()
    {
        // The count fields are reset to 0 here and are not recounted by this method; use the list
        // counts.
        LifeObjNumber = 0;
        LifeObj.Clear();

        NotLifeObjNumber = 0;
        NotLifeObj.Clear();


        // The ball at index 0 is always listed first, whatever its LifeFlg.
        LifeObj.Add(BallObj[0]);


        for (int i = 1; i <= 15; i++)
        {
            if (this.BallManager[i].LifeFlg == true)
            {
                LifeObj.Add(BallObj[i]);
            }
            else
            {
                NotLifeObj.Add(BallObj[i]);
            }
        }


        // Example: 3 pocketed before and 4 now sets PocketInFlg; an equal or smaller count leaves
        // it as it was.
        if (NotLifeObjNumberLog < NotLifeObj.Count)
        {
            PocketInFlg = true;
        }

        NotLifeObjNumberLog = NotLifeObj.Count;
    }

    //White ball placement.
    public void WhiteBallRelocation()
    {
        // Called every frame while the player places the ball; the no-ball icon shows whenever the
        // dummy's current spot is rejected.
        if (dummyHit.InstallationOkFlg == true)
        {
            NotBallIcon.SetActive(false);
        }
        else
        {
            NotBallIcon.SetActive(true);
        }


        // The help dialog stays up until the first drag sets TouchCnt to 1, and the auto-place
        // countdown is held at 0 until then.
        if (TouchCnt == 0)
        {
            TimeCount = 0.0f;

            Dialog.SetActive(true);
        }
        else
        {
            Dialog.SetActive(false);
        }


        // The real ball is hidden and the dummy shown, together with shot aids and field touch
        // being off, so no shot can be aimed during placement.
        BallObj[0].SetActive(false);

        WhiteBallDummy.SetActive(true);

        //【走査線】加工
        WhiteBallShadow.SetActive(false);

        arrow.SetActive(false);

        GuidLine.SetActive(false);


        //フィールドタッチ処理を動作不可にする
        this.BallTouchManager.enabled = false;

        this.BallManager[0].LifeFlg = true;


        //【深淵での追加・修正】 ダミー白ボール移動範囲の変更
        const float DummyYPos = 7.0f;
        // X limit is 315, or 271 when the dummy is beyond z 610 or -610; z is limited to 644.
        float XClampSize = 315;
        float ZClampSize = 644;


        //ドラッグによる操作
        Vector3 MousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        // The drag delta is pointer movement since last frame; the larger of its absolute x and z
        // values is the movement size.
        Vector3 differenceVec = MousePoint - beforePos;
        beforePos = MousePoint;


        //---------------------------
        float absDeltaX;
        float absDeltaZ;
        float moveSize;

        // The larger absolute x or z delta is used as the movement size; 5 or less with the button
        // up counts as the pointer being still.
        absDeltaX = (differenceVec.x > 0) ? differenceVec.x : differenceVec.x * -1;
        absDeltaZ = (differenceVec.z > 0) ? differenceVec.z : differenceVec.z * -1;

        if (absDeltaX > absDeltaZ)
        {
            moveSize = absDeltaX;
        }
        else
        {
            moveSize = absDeltaZ;
        }
        //---------------------------


        if (!Input.GetMouseButton(0) && moveSize <= 5f)
        {
            // The OK button and the countdown appear only when the pointer is up and nearly still,
            // the spot is accepted and the player has dragged at least once.
            if (dummyHit.InstallationOkFlg == true && TouchCnt == 1)
            {
                OKButton_SpriteMaster.SetActive(true);

                //Countdown.
                TimeCount += Time.deltaTime;

                // Example: with MaxTime 10, an accepted spot left untouched for over 10 s is
                // committed as if OK were pressed; any drag resets TimeCount.
                if (TimeCount > MaxTime)
                {
                    //Place the ball automatically.
                    BallReInstallationButtonOn();
                }
            }
            else
            {
                //OK button is off.
                OKButton_SpriteMaster.SetActive(false);

                // Hiding the button also resets its scale and the countdown.
                OKButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                TimeCount = 0.0f;
            }
        }


        // Everything below moves the dummy, so it only runs while the button is held.
        if (!Input.GetMouseButton(0))
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // On the press frame the delta is zeroed, so the dummy does not jump by the distance
            // the pointer moved while up.
            differenceVec = Vector3.zero;
        }


        //---------------------------


        //Ignore touches on the OK button.
        if (!(OKButton_SpriteMaster.activeInHierarchy == true &&
            (OKButton_SpriteMaster.transform.position.x + 1.0f * 80 > MousePoint.x &&
            OKButton_SpriteMaster.transform.position.x - 1.0f * 80 < MousePoint.x &&
            OKButton_SpriteMaster.transform.position.z + 1.0f * 80 > MousePoint.z &&
            OKButton_SpriteMaster.transform.position.z - 1.0f * 80 < MousePoint.z)))
        {
            // Drags inside an 80-unit square around the visible OK button are ignored so a press
            // on it does not move the dummy.
            if (moveSize > 0)
            {
                TouchCnt = 1;


                //OK button is off.
                OKButton_SpriteMaster.SetActive(false);

                OKButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


                // The narrower x limit is chosen from the dummy's position before this move.
                if (WhiteBallDummy.transform.position.z >= 610.0f)
                {
                    XClampSize = 271;
                }
                else if (WhiteBallDummy.transform.position.z <= -610.0f)
                {
                    XClampSize = 271;
                }
                else
                {
                    XClampSize = 315;
                }


                //Limit the scope of (White Ball Ghost).
                MousePoint.x = Mathf.Clamp(WhiteBallDummy.transform.position.x + differenceVec.x, -XClampSize, XClampSize);
                // The dummy moves by the delta from its own position, not to the pointer. Example:
                // at x 300, z 620, dx +20 gives 320, clamped to 271.
                MousePoint.z = Mathf.Clamp(WhiteBallDummy.transform.position.z + differenceVec.z, -ZClampSize, ZClampSize);
                // Height is fixed at 7 whatever the pointer's world y.
                MousePoint.y = DummyYPos;


                WhiteBallDummy.transform.position = MousePoint;


                TimeCount = 0.0f;
            }
        }
    }

    //White ball placement.
    public void WhiteBallRelocation_AI()
    {
        //When placing a ball, raycast to check for collisions.
        if (BallSetSearch_AICollider.gameObject.activeInHierarchy == false)
        {
            // First call of a placement: the search collider is switched on and the eight-ball AI
            // is asked to choose its target; nothing else happens until LowOrHighSearchEnd is
            // true.
            BallSetSearch_AICollider.gameObject.SetActive(true);

            this.EightBall_AI.TargetSet_WhiteBallRelocation_AI();
        }


        if (this.EightBall_AI.LowOrHighSearchEnd == false)
        {
            return;
        }


        BallObj[0].SetActive(false);

        WhiteBallDummy.SetActive(true);

        WhiteBallShadow.SetActive(false);

        arrow.SetActive(false);

        GuidLine.SetActive(false);


        //Disables field tap processing.
        this.BallTouchManager.enabled = false;


        this.BallManager[0].LifeFlg = true;



        //-----------



        bool spotPlaced = false;

        // Line phase: steps the collider outward from the target along the line facing its nearest
        // hole, one step per 0.2 s, and collects accepted spots into grade 4.
        if (StraightLineSetSearchEnd == false)
        {
            // Runs once per placement until the reset: ranks the holes for the target and faces
            // the line master at the nearest one.
            if (InitialSettingEnd == false)
            {
                testMath++;

                //Point the line from the target ball to the nearest hole.
                HoleSort(this.EightBall_AI.Target);
                StraightLineSetPosMaster.transform.position = this.EightBall_AI.Target.transform.position;
                BallPosLog = this.EightBall_AI.Target.transform.position;
                StraightLineSetPosMaster.transform.LookAt(SortHoleAnchor[0].transform);

                InitialSettingEnd = true;
            }

            // spotPlaced is local and starts false on every call, so each frame puts the master
            // back at BallPosLog and the collider on SetBallPosObj's position.
            if (spotPlaced == false)
            {
                spotPlaced = true;


                StraightLineSetPosMaster.transform.position = BallPosLog;
                BallSetSearch_AICollider.transform.position = SetBallPosObj.transform.position;
            }

            //Wait 0.2sec
            if (StayTimer < 0.200f) { StayTimer += Time.deltaTime; return; }

            // The collider's flag is read after the 0.2 s wait so it reflects the spot set in
            // earlier frames.
            if (BallSetSearch_AICollider.InstallationOkFlg == true)
            {
                //Position storage.
                BallSetPoint_Point4.Add(BallSetSearch_AICollider.gameObject.transform.position);


                // The next step starts from the point just accepted, moving the line further
                // along.
                BallPosLog = SetBallPosObj.transform.position;

                StayTimer = 0.0f;


                spotPlaced = false;


                // After 4 accepted spots, Timer is set to SearchTime; the random phase then runs
                // one more pass before the grades are chosen.
                if (BallSetPoint_Point4.Count == 4)
                {
                    Timer = SearchTime;

                    StraightLineSetSearchEnd = true;

                    BallSetSearch_AICollider.InstallationOkFlg = true;
                }
            }
            else
            {
                // The first rejected spot ends the line phase. With some spots found, the random
                // phase is cut short as above; with none, Timer is left as is, so random sampling
                // runs for up to SearchTime seconds.
                if (BallSetPoint_Point4.Count > 0)
                {
                    Timer = SearchTime;
                }

                StayTimer = 0.0f;


                spotPlaced = false;


                StraightLineSetSearchEnd = true;

                // The flag is set true so the first random sample is graded from the collider's
                // current spot.
                BallSetSearch_AICollider.InstallationOkFlg = true;
            }
        }




        // Random phase: while Timer is within SearchTime, it grades the collider's current spot
        // every 0.015 s and then moves it to a new random spot.
        if (Timer <= SearchTime && StraightLineSetSearchEnd == true)
        {
            Timer += Time.deltaTime;




            //【深淵での追加・修正】 ダミー白ボール移動範囲の変更
            const float DummyYPos = 7.0f;
            float XClampSize = 315;
            float ZClampSize = 644;

            // Tolerance per component between the unit target-to-hole vector and the aim
            // direction.
            const float HoleSearchDistance2 = 0.025f;


            // Each sample is the target's position offset by a random value in each axis, with the
            // same edge clamps as manual placement.
            Vector3 MousePoint = this.EightBall_AI.Target.transform.position;



            if (WhiteBallDummy.transform.position.z >= 610.0f)
            {
                XClampSize = 271;
            }
            else if (WhiteBallDummy.transform.position.z <= -610.0f)
            {
                XClampSize = 271;
            }
            else
            {
                XClampSize = 315;
            }


            //Restricts the placement frequency of whiteball Dummies.
            MousePoint.x = Mathf.Clamp(this.EightBall_AI.Target.transform.position.x +
                (UnityEngine.Random.Range(-SetBallRange, SetBallRange + 1)), -XClampSize, XClampSize);
            // Example: target z 500 and offset +200 gives 700, clamped to 644.
            MousePoint.z = Mathf.Clamp(this.EightBall_AI.Target.transform.position.z +
                (UnityEngine.Random.Range(-SetBallRange, SetBallRange + 1)), -ZClampSize, ZClampSize);
            MousePoint.y = DummyYPos;


            //---------------------------
            //Wait 0.015sec
            if (StayTimer < 0.015f) { StayTimer += Time.deltaTime; return; }

            //---------------------------

            if (BallSetSearch_AICollider.InstallationOkFlg == true)
            {

                //ターゲットとの直線チェック
                RayScan.StraightScan_EightBall(BallSetSearch_AICollider.gameObject, this.EightBall_AI.Target);


                //--------------------------


                if (this.NineBall_AI.RayScan.Obstacle == false)
                {
                    //Hole Search Minimum Range
                    if (HoleSearchClose_MinimumRange(this.EightBall_AI.Target) != null)
                    {
                        // The aim direction is the forward vector of NineBall_AI's RayScan object;
                        // Obstacle is also read from that RayScan.
                        Vector3 aimDir = this.NineBall_AI.RayScan.gameObject.transform.forward;

                        bool sameSignX = false;

                        bool sameSignZ = false;


                        // Spots whose aim differs in x or z sign from the target-to-hole vector
                        // are kept in no grade. A zero component never counts as matching.
                        if (Target_Hole_Vec.x < 0.0f && aimDir.x < 0.0f || Target_Hole_Vec.x > 0.0f && aimDir.x > 0.0f)
                        {
                            sameSignX = true;
                        }

                        if (Target_Hole_Vec.z < 0.0f && aimDir.z < 0.0f || Target_Hole_Vec.z > 0.0f && aimDir.z > 0.0f)
                        {
                            sameSignZ = true;
                        }



                        if (sameSignX == true && sameSignZ == true)
                        {
                            bool closeX = false;

                            bool closeZ = false;


                            // Example: hole vector x 0.60 and aim x 0.62 are within 0.025; 0.64 is
                            // not, so that spot goes to grade 2.
                            if (Target_Hole_Vec.x - HoleSearchDistance2 <= aimDir.x && Target_Hole_Vec.x + HoleSearchDistance2 >= aimDir.x)
                            {
                                closeX = true;
                            }

                            if (Target_Hole_Vec.z - HoleSearchDistance2 <= aimDir.z && Target_Hole_Vec.z + HoleSearchDistance2 >= aimDir.z)
                            {
                                closeZ = true;
                            }


                            if (closeX == true && closeZ == true)
                            {
                                //Position storage.
                                BallSetPoint_Point3.Add(BallSetSearch_AICollider.gameObject.transform.position);
                            }
                            else
                            {
                                //Position storage.
                                BallSetPoint_Point2.Add(BallSetSearch_AICollider.gameObject.transform.position);
                            }

                        }
                    }
                    else
                    {
                        //Position storage.
                        BallSetPoint_Point1.Add(BallSetSearch_AICollider.gameObject.transform.position);
                    }
                }
                else
                {//Obstacle hit
                    //Position storage.
                    BallSetPoint_Point0.Add(BallSetSearch_AICollider.gameObject.transform.position);
                }
            }


            // The collider moves only after grading, so each spot is graded on a later pass, once
            // physics has updated its flag.
            BallSetSearch_AICollider.transform.position = MousePoint;


            StayTimer = 0.0f;

        }
        else if (Timer >= SearchTime)
        {
            //Collider Off
            BallSetSearch_AICollider.gameObject.SetActive(false);


            //Use the best group of candidate positions first.
            if (BallSetPoint_Point5.Count > 0)
            {
                // Called every frame after the search. If all grades are empty, nothing is placed
                // and the method keeps returning here.
                DummyWhiteBallSet_AI(BallSetPoint_Point5);
            }
            else if (BallSetPoint_Point4.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point4);
            }
            else if (BallSetPoint_Point3.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point3);
            }

            else if (BallSetPoint_Point2.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point2);
            }
            else if (BallSetPoint_Point1.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point1);
            }
            else if (BallSetPoint_Point0.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point0);
            }
        }
    }

    /// <summary>
    /// Picks one random spot from the given list on the first call, lets Splitemove steer the dummy
    /// there, then commits the ball and resets the search when it arrives. It must be called every
    /// frame until arrival.
    /// </summary>
    public void DummyWhiteBallSet_AI(List<Vector3> BallSetPoint_Point)
    {
        if (SetComplete == false)
        {
            // A temporary scene object marks the destination; the reset finds it by this name to
            // destroy it.
            GameObject InstantTarget = new GameObject("InstantTarget");


            InstantTarget.transform.position = BallSetPoint_Point[UnityEngine.Random.Range(0, BallSetPoint_Point.Count)];


            //ダミー移動処理の起動
            WhiteBallDummy.GetComponent<Splitemove>().enabled = true;

            WhiteBallDummy.GetComponent<Splitemove>().target = InstantTarget;


            // Prevents a new target from being picked on later frames while the dummy travels.
            SetComplete = true;
        }



        //Indicates that the White Ball dummy has arrived at the target.
        if (WhiteBallDummy.GetComponent<Splitemove>().ArrivalFlg == true)
        {
            //Place the ball.
            BallReInstallationButtonOn();

            //ボールを終了させてあげる
            WhiteBallRelocation_AI_Reset();
        }
    }

    /// <summary>
    /// Returns the CPU placement search to its starting state so the next placement begins with the
    /// target choice and line phase again.
    /// </summary>
    public void WhiteBallRelocation_AI_Reset()
    {
        //Stop moving the dummy.
        WhiteBallDummy.GetComponent<Splitemove>().enabled = false;

        WhiteBallDummy.GetComponent<Splitemove>().ArrivalFlg = false;


        // Finds the marker by name, so another object with that name could be destroyed instead.
        Destroy(GameObject.Find("InstantTarget"));


        BallSetSearch_AICollider.gameObject.SetActive(false);


        SetComplete = false;


        InitialSettingEnd = false;

        StraightLineSetSearchEnd = false;

        NineBallSearchEnd = false;


        BallSetPoint_Point0.Clear();
        BallSetPoint_Point1.Clear();
        BallSetPoint_Point2.Clear();
        BallSetPoint_Point3.Clear();
        BallSetPoint_Point4.Clear();
        BallSetPoint_Point5.Clear();


        // The flag is set true so the next search's first check is not blocked by a stale false
        // value.
        BallSetSearch_AICollider.InstallationOkFlg = true;


        Timer = 0.0f;
    }

    //Hole Search to Minimum Range
    public GameObject HoleSearchClose_MinimumRange(GameObject Ball)
    {
        // Returns null when no hole lies within SetBallRange of the ball.
        GameObject ReturnObj = null;


        // Holes are scanned from the last index down, so the lowest-indexed hole in range wins,
        // and Target_Hole_Vec is left pointing to it.
        for (int i = HoleAnchor.Length - 1; i >= 0; i--)
        {
            // HoleDistance is a public field; after the loop it holds the distance to
            // HoleAnchor[0], not to the hole returned.
            HoleDistance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);

            if (HoleDistance <= SetBallRange)
            {
                //ホールポジション - ボールポジション = ボールからホールにかけての向き。方向ベクトルを単位ベクトルに変換しています。
                Target_Hole_Vec = (HoleAnchor[i].transform.position - Ball.transform.position).normalized;

                //Get Hole Anchor
                ReturnObj = HoleAnchor[i];
            }
        }


        return ReturnObj;
    }

    /// <summary>
    /// Returns the nearest hole to the ball and sets Target_Hole_Vec to the unit vector towards it.
    /// </summary>
    public GameObject HoleSearchClose_AllRange(GameObject Ball)
    {
        GameObject ReturnObj = null;


        for (int i = HoleAnchor.Length - 1; i >= 0; i--)
        {
            float HoleDistance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);

            // The first hole checked, index 5, seeds the running minimum for this call.
            if (InitialLogSet == false)
            {
                HoleDistanceLog = HoleDistance;
                InitialLogSet = true;
            }

            // With <=, a tie is won by the lower index because it is checked later.
            if (HoleDistance <= HoleDistanceLog)
            {
                //ホールポジション - ボールポジション = ボールからホールにかけての向き。方向ベクトルを単位ベクトルに変換しています。
                Target_Hole_Vec = (HoleAnchor[i].transform.position - Ball.transform.position).normalized;


                //Get Hole Anchor
                ReturnObj = HoleAnchor[i];


                HoleDistanceLog = HoleDistance;
            }

            // Clearing the seed flag on the last pass makes the next call start fresh.
            if (i == 0)
            {
                InitialLogSet = false;
            }
        }


        return ReturnObj;
    }

    //Method to sort the near holes by comparing the distance from the target ball and the distance from the hall.
    public void HoleSort(GameObject Ball)
    {
        //Distance from each hole
        for (int i = HoleAnchor.Length - 1; i >= 0; i--)
        {
            // The distances are sorted into ascending order, then each hole is placed at the slot
            // whose sorted distance equals its own recomputed distance.
            DistanceArray[i] = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
        }

        //Sort the distance array.
        System.Array.Sort(DistanceArray);


        //Align the HoleAnchor according to the distance array.
        for (int o = DistanceArray.Length - 1; o >= 0; o--)
        {
            // The distance is recomputed in the same way as before the sort, so the exact float
            // comparison matches the stored value.
            float TempDistance = Vector3.Distance(HoleAnchor[o].transform.position, Ball.transform.position);

            if (TempDistance == DistanceArray[0])
            {
                SortHoleAnchor[0] = HoleAnchor[o];
            }
            else if (TempDistance == DistanceArray[1])
            {
                SortHoleAnchor[1] = HoleAnchor[o];
            }
            else if (TempDistance == DistanceArray[2])
            {
                SortHoleAnchor[2] = HoleAnchor[o];
            }
            else if (TempDistance == DistanceArray[3])
            {
                SortHoleAnchor[3] = HoleAnchor[o];
            }
            else if (TempDistance == DistanceArray[4])
            {
                SortHoleAnchor[4] = HoleAnchor[o];
            }
            else if (TempDistance == DistanceArray[5])
            {
                SortHoleAnchor[5] = HoleAnchor[o];
            }
        }
    }

    /// <summary>
    /// Commits placement from either route: hides the OK button and dialog, turns touch back on,
    /// puts the stopped real ball where the dummy is, then updates the rule state.
    /// </summary>
    public void BallReInstallationButtonOn()
    {
        //OK Button Off
        OKButton_SpriteMaster.SetActive(false);


        // Resets the drag count so the next placement shows the dialog again.
        TouchCnt = 0;


        BallSetTimer_Default = 0.0f;

        BallSetTimer_BallSet = 0.0f;


        Dialog.SetActive(false);


        //Turn on the field touch processing.
        this.BallTouchManager.enabled = true;


        // Velocities are cleared before moving the ball so it does not keep motion from before it
        // was pocketed.
        BallObj[0].transform.rigidbody.angularVelocity = new Vector3(0, 0, 0);
        BallObj[0].transform.rigidbody.velocity = new Vector3(0, 0, 0);


        //Dummy Ball Positioning
        BallObj[0].transform.position = WhiteBallDummy.transform.position;

        this.BallManager[0].LifeFlg = true;

        this.BallManager[0].StopBall = true;

        WhiteBallDummy.SetActive(false);


        // Fixed rotation of 270 on x for the placed ball.
        BallObj[0].transform.localEulerAngles = new Vector3(270f, 0f, 0f);


        BallObj[0].SetActive(true);


        //【走査線】加工
        WhiteBallShadow.transform.position = WhiteBallDummy.transform.position;

        //【走査線】加工
        WhiteBallShadow.SetActive(true);


        // The shadow was placed from the dummy's position above, which must happen before the
        // dummy returns to its start point below.
        arrow.SetActive(true);

        GuidLine.SetActive(true);


        WhiteBallDummy.transform.position = DummyObjStartPosLog;

        switch (GameTypeNumber)
        {
            // Nine-ball resets EventState in both cases but sets GameState to 1 only while ball 9
            // is still live. Eight-ball sets both; one-pocket changes neither.
            case 0:
                //9番ボールが残っていれば
                if (this.BallManager[9].LifeFlg == false)
                {
                    this.NineBallRules.EventState = 0;
                }
                else
                {
                    this.NineBallRules.GameState = 1;

                    this.NineBallRules.EventState = 0;
                }
                break;
            case 1:
                this.EightBallRules.GameState = 1;

                this.EightBallRules.EventState = 0;
                break;
        }
    }

    /// <summary>
    /// Only live balls are put to sleep. The loop stops at the first ball whose holeOn is true, so
    /// that ball and any after it in LifeObj stay awake.
    /// </summary>
    void RigitStopper()
    {
        for (int i = 0; i < LifeObj.Count; i++)
        {

            //If the hole is on, nothing is done.
            if (LifeObj[i].GetComponent<BallManager>().holeOn == true)
            {
                return;
            }
            else
            {
                LifeObj[i].rigidbody.Sleep();
            }
        }
    }

    /// <summary>
    /// Restores the real ball in place, with no drag and zero velocity, and hides the dummy. The OK
    /// button, dialog, touch manager and rule states are left unchanged.
    /// </summary>
    public void WhiteBallPlacementQuickReset()
    {
        BallObj[0].transform.rigidbody.angularVelocity = new Vector3(0, 0, 0);
        BallObj[0].transform.rigidbody.velocity = new Vector3(0, 0, 0);


        BallObj[0].transform.rigidbody.drag = 0.0f;



        this.BallManager[0].LifeFlg = true;

        this.BallManager[0].StopBall = true;

        WhiteBallDummy.SetActive(false);


        BallObj[0].SetActive(true);


        //【走査線】加工
        WhiteBallShadow.SetActive(true);


        arrow.SetActive(true);

        GuidLine.SetActive(true);


        // The dummy goes back to its start point so the next placement begins there.
        WhiteBallDummy.transform.position = DummyObjStartPosLog;
    }

    //First Shot
    public void FirstSchottSet()
    {
        // Runs every frame: until the second shot, balls 1 to 15 use the reduced mass.
        if (this.BallTouchManager.ShotNumber <= 1)
        {
            for (int i = 1; i <= 15; i++)
            {
                BallObj[i].GetComponent<Rigidbody>().mass = BallMass - MinusMass;
            }
        }
        else if (BallMassNormalSet == false && this.BallTouchManager.ShotNumber == 2)
        {
            for (int i = 1; i <= 15; i++)
            {
                // Applied once, when ShotNumber is exactly 2; BallMassNormalSet then latches and
                // later shots leave the mass alone.
                BallObj[i].GetComponent<Rigidbody>().mass = BallMass;
            }

            BallMassNormalSet = true;
        }
    }

    #endregion
}
