/*
 * Builds a challenge stage when Initialization is called. It picks the stage number from saved
 * temporary data (or 0 in DebugMode) and instantiates that prefab under PauseMaster. It then wires
 * the cue ball into the shot, camera, guide, arrow and particle components, hands black balls the
 * ChallengeMaster and puts the balls to sleep. Finally it copies the stage's Ruler into
 * ChallengeRules, writes the localized mission text and registers every ball with ChallengeMaster.
 * ProcessingCompletion turns true only after all of this.
 */
using UnityEngine;


public class SettingChallengeMode : MonoBehaviour {

    //==========================================================================

    private ObjectList ObjList;                 //ボール取得用
    public ChallengeMaster ChallengeMaster;     //カラーボールストック

    /// <summary>
    /// Set to true only as the last step of Initialization; it is never reset here.
    /// </summary>
    public bool ProcessingCompletion = false;   //この関数が終わり次第トリガーON

    public BallControlUIMaster BallControlUIMaster; //ボールの手元移動インターフェイス

    public GameObject PauseMaster;              //小物盤
    public Transform DeadBallPosY;

    //==========================================================================

    public bool DebugMode = false;                      //デバック用
    /// <summary>
    /// Always overwritten by Initialization (with 0 in DebugMode), so a value set beforehand is not
    /// used.
    /// </summary>
    public int StageObjectLoad_No;                      //ロードするステージ番号

    public ChallengeRules Rule;                         //ルールと照らし合わせ

    public TextMesh MissionText;                        //ミッションルールテキスト
    public BallTouchManager BallTouchManager;
    public ArrowRote ArrowRore;
    public GuidManager GuidManager;
    public ShotOkParticlePos ShotOkParticlePos;

    public StageBallObject StageBallObject;             //全ステージ用スクリプト
    //==========================================================================

    float Latency = 0.0f;
    int StopBallCnt = 0;

    /// <summary>
    /// Filled by BallSleep with each ball's angular velocity just before that ball is put to sleep,
    /// in BallObjectList order.
    /// </summary>
    Vector3[] ballAngVelocity;
    /*============================================================
     * ショットスキルボタン
     * ============================================================*/
    public tk2dButton JumpButton;
    public tk2dSprite jumpSprite;

    /*
     * 多言語対応
     * */
    public Localize_Challenge Localize_Challenge;

    public SelectHole SelectHoleSc;

    public Camera WhiteBallCam;             //ジャンプ用カメラ

    public JumpBallScale JumpBallScale;

    public PhysicMaterial NormalBallMaterial_mission;
    public PhysicMaterial JumpBallMaterial_mission;
    public PhysicMaterial WallPhysicMaterial;
    public OrederBallEffect OrderEffect;

    // 初期化
    public void Initialization()
    {
        if (!DebugMode)
        {
            // StageNumArray maps the selected slot to a stage number. StageChenge.SceneSet
            // increments selectedArrayNum before loading Challenge, so the next load uses the
            // following slot.
            StageObjectLoad_No = SaveLoad.data.tempData.StageNumArray[SaveLoad.data.tempData.selectedArrayNum];
            Debug.Log(StageObjectLoad_No);
        }
        else
        {
            StageObjectLoad_No = 0;
        }




        // The stage number must be a valid index into StageObject. The prefab root must carry the
        // ObjectList and Ruler components that are read below.
        GameObject StageObj = (GameObject)Instantiate(StageBallObject.StageObject[StageObjectLoad_No]);
        StageObj.transform.position = Vector3.zero;
        StageObj.transform.parent = PauseMaster.transform;

        ObjList = StageObj.GetComponent<ObjectList>();

        //各ボール取得
        for (int i = ObjList.BallObjectList.Length; i > 0; i--)
        {
            // Balls are told apart by GameObject name. Only the cue ball, biriyadoBall_00, and
            // black balls get wiring; red, blue and unknown names are left as they are.
            switch (ObjList.BallObjectList[i - 1].name)
            {
                case "biriyadoBall_00":
                    // The cue ball's own mesh is hidden. Its BallShot is then handed to
                    // JumpBallScale, BallTouchManager, GuidManager and ArrowRore and given the
                    // scene's UI, camera and physic materials.
                    ObjList.BallObjectList[i - 1].GetComponent<MeshRenderer>().enabled = false;
                    {
                        JumpBallScale.Ball = ObjList.BallObjectList[i - 1].GetComponent<BallShot>();
                        BallShot ballShot = ObjList.BallObjectList[i - 1].GetComponent<BallShot>();
                        ballShot.BallControlUIMaster = BallControlUIMaster;
                        ballShot.BallCam = WhiteBallCam;
                        ballShot.NormalBallMaterial = NormalBallMaterial_mission;
                        ballShot.JumpBallMaterial = JumpBallMaterial_mission;
                        ballShot.WallPhysicMaterial = WallPhysicMaterial;
                        ShotOkParticlePos.TargetObj = ObjList.BallObjectList[i - 1];
                        ShotOkParticlePos.enabled = true;
                        BallTouchManager.Shot = ObjList.BallObjectList[i - 1].GetComponent<BallShot>();
                        GuidManager.ShotBall = ObjList.BallObjectList[i - 1];
                        ArrowRore.ShotBall = ObjList.BallObjectList[i - 1];

                        break;
                    }
                case "biriyadoBall_Red":           break;
                case "biriyadoBall_Blue":          break;
                case "biriyadoBall_Black":
                    ObjList.BallObjectList[i - 1].GetComponent<BlackBallHit>().ChallengeMaster = ChallengeMaster;
                    break;
                default:                break;
                
            }
            //ボールを停止させる
            BallSleep();
        }

        //ルール取得
        Ruler Mission = StageObj.GetComponent<Ruler>();
        //ルールに沿って設定を変更させていく
        StageSetting(Mission);
        //各ボールを配列にストック
        for (int i = 0; i < ObjList.BallObjectList.Length; i++)
        {
            // BallObj is appended to, not cleared, so each ball is added once per Initialization
            // call.
            ChallengeMaster.BallObj.Add(ObjList.BallObjectList[i]);
        }

        //trueの時の動作
        ProcessingCompletion = true;
    }


    // 引数の情報をもとにステージの設定変更
    void StageSetting(Ruler rule)
    {
        // Rules are applied before the text is built. The text reads the Ruler directly, not
        // ChallengeRules.
        RuleSetting(rule);
        TextSetting(rule);
    }

    // 求められたルールを引数に入れる
    void RuleSetting(Ruler rule)
    {
        // haveBall becomes the shot limit, and redBallNumberSpecified sets whether exactly that
        // many reds must be pocketed. judgeType is stored as its int value.
        Rule.MaxShotNumber              = rule.haveBall;
        Rule.PocketInSpecifiedNumber    = rule.redBallNumberSpecified;
        
        Rule.RedBallSpecifiedNumber     = rule.redBallNumber;
        Rule.JudgeType                  = (int)rule.judgeType;
        Rule.PositionReset              = rule.PositionReset;
        if (rule.judgeType == Ruler.JudgeType.SelectPoketIn)
        {
            // The chosen pocket is stored in ChallengeRules and also passed to SelectHole.Init.
            Rule.SelectPoketNum = (int)rule.SelectPoketPos;
            this.SelectHoleSc.Init((int)rule.SelectPoketPos);
        }
        else if (rule.judgeType == Ruler.JudgeType.BallInOrder)
        {
            // Each ordered ball is queued in DedBallOrder in Ruler order and gets a BallOrder
            // component pointing back at Rule.
            for(int i=0;i<rule.OrderBall.Count;i++)
            {
                Rule.DedBallOrder.Add(rule.OrderBall[i]);
                BallOrder ballOrder = rule.OrderBall[i].AddComponent<BallOrder>();
                ballOrder.Rule = Rule;
            }
            // The effect is anchored to the first two ordered balls, so a BallInOrder stage needs
            // at least two entries in OrderBall.
            OrderEffect.ActiveChenge(true);
            OrderEffect.SetAnchor(0, rule.OrderBall[0]);
            OrderEffect.SetAnchor(1,rule.OrderBall[1]);
        }
    }
    /// <summary>
    /// Builds the mission text from the Ruler in English or Japanese, as chosen by
    /// Localize_Challenge.EnglishLocalize. It then sets a different text size and line spacing for
    /// each language.
    /// </summary>
    void TextSetting(Ruler rule)
    {
        System.Text.StringBuilder rulesSBuilder = new System.Text.StringBuilder();

        if (Localize_Challenge.EnglishLocalize)
        {

            if (rule.judgeType != Ruler.JudgeType.BallInOrder && rule.judgeType != Ruler.JudgeType.SelectPoketIn)
            {
                rulesSBuilder.Append("Pocket ");
                // Example with one red ball, the count specified and three shots: the text is
                // "Pocket only the red ball in", a line break, then "under 3 shots.". Without the
                // specified flag it is "Pocket the red ball in under" on one line and "3 shots."
                // on the next.
                rulesSBuilder.Append(rule.redBallNumberSpecified ? "only " : string.Empty);

                //赤玉のみ
                if (rule.redBallNumber == 1)
                {
                    rulesSBuilder.Append("the red ball in");
                    if (rule.redBallNumberSpecified)
                        rulesSBuilder.Append(System.Environment.NewLine + "under ");
                    else
                        rulesSBuilder.AppendLine(" under");
                }
                else //カラーボールあり
                {
                    rulesSBuilder.Append(rule.redBallNumber.ToString() + " red balls in");
                    if (rule.redBallNumberSpecified)
                        rulesSBuilder.Append(System.Environment.NewLine + "under ");
                    else
                        rulesSBuilder.AppendLine(" under ");
                }
            }//順番にポケットイン
            else if (rule.judgeType == Ruler.JudgeType.BallInOrder)
            {
                rulesSBuilder.AppendLine("Pocket the numbered balls,");
                rulesSBuilder.Append("lowest to highest, in ");
            }
            else if (rule.judgeType == Ruler.JudgeType.SelectPoketIn)
            {
                rulesSBuilder.Append("Hit red balls into the ");
                // For one red ball this appends only a line break. For 2 red balls it gives "Hit
                // red balls into the 2" followed by a line break.
                rulesSBuilder.AppendLine(rule.redBallNumber == 1 ? string.Empty : rule.redBallNumber.ToString(string.Empty));
                rulesSBuilder.Append("specified pockets in ");
            }


            // Only a count of exactly 1 uses the singular "shot."; 0 and anything above 1 get
            // "shots.".
            switch (rule.haveBall)
            {
                case 1:
                    rulesSBuilder.AppendLine(rule.haveBall.ToString() + " shot.");
                    break;
                default:
                    rulesSBuilder.AppendLine(rule.haveBall.ToString() + " shots.");
                    break;
            }

            //禁止事項追記
            if (rule.haveBlackBall == true)
            {
                rulesSBuilder.AppendLine("Hitting a black ball will fail" + System.Environment.NewLine + "the attempt.");
            }

            if (rule.PositionReset)
            {
                rulesSBuilder.Append("Also, the cue ball's" + System.Environment.NewLine + "position will reset after" + System.Environment.NewLine + "each shot.");
            }

            MissionText.text = rulesSBuilder.ToString();

            // ステージのルールが長く画面外に出そうな場合文字の大きさと行間のスペースを狭める措置
            TextCustomize(20.5f, 1.2f);
        }
        else
        {
            // Example with 2 shots, 3 red balls, not specified and a plain pocket rule: the text
            // is "2回のショットで赤玉を3つ", a line break, then "ポケットにいれましょう。".
            rulesSBuilder.Append(rule.haveBall.ToString() + "回のショットで");

            if (rule.judgeType != Ruler.JudgeType.BallInOrder)
            {
                rulesSBuilder.Append("赤玉を");
                rulesSBuilder.Append(rule.redBallNumber.ToString() + "つ");
                rulesSBuilder.AppendLine(rule.redBallNumberSpecified ? "だけ" : string.Empty);
            }

            if (rule.judgeType == Ruler.JudgeType.SelectPoketIn)
            {
                rulesSBuilder.Append("指定");
            }
            else if (rule.judgeType == Ruler.JudgeType.BallInOrder)
            {
                rulesSBuilder.AppendLine("数字の低い順に");
            }

            rulesSBuilder.AppendLine("ポケットにいれましょう。");
            //禁止事項追記
            if (rule.haveBlackBall == true)
            {
                rulesSBuilder.AppendLine("白球は黒球に当たると失敗です。");
            }

            if (rule.PositionReset)
            {
                rulesSBuilder.Append(System.Environment.NewLine + "また、ショットを打つごとに" + System.Environment.NewLine + "手玉の位置がリセットされます。");
            }

            MissionText.text = rulesSBuilder.ToString();

            // ステージのルールが長く画面外に出そうな場合文字の大きさと行間のスペースを狭める措置
            TextCustomize(20.0f, 1.5f);
        }
    }


    // 求められたルールを引数に入れる
    void RuleSetting(int MaxShotNumber = 1, bool PocketInSpecifiedNumber = false,
                     int RedBallSpecifiedNumber = 1, int JudgeType = 0, bool PositionReset = false)
    {
        Rule.MaxShotNumber              = MaxShotNumber;
        Rule.PocketInSpecifiedNumber    = PocketInSpecifiedNumber;
        Rule.RedBallSpecifiedNumber     = RedBallSpecifiedNumber;
        Rule.JudgeType                  = JudgeType;
        Rule.PositionReset              = PositionReset;
    }

    void TextCustomize(float CharacterSize = 2.5f, float LineSpacings = 1.5f) 
    {
        MissionText.characterSize   = CharacterSize;
        MissionText.lineSpacing     = LineSpacings;
    }
    // ボールを停止させる
    void BallSleep()
    {
        // The array is reallocated on each call. Initialization calls this once per ball inside
        // its loop, so every ball is slept repeatedly and only the final call's snapshot is kept.
        ballAngVelocity = new Vector3[ObjList.BallObjectList.Length];
        for (int i = 0; i < ObjList.BallObjectList.Length; i++)
        {
            Rigidbody rigidbody = ObjList.BallObjectList[i].GetComponent<Rigidbody>();
            ballAngVelocity[i] = rigidbody.angularVelocity;
            rigidbody.Sleep();
        }
    }
}
