// The challenge mode's two scenes as the editor would have saved them, and the host that loads
// them when the game asks (PlayerLoop.SceneLoaded): "Select" (nine areas of nine stage buttons
// seen through a scrolled view, arrows, popup, dialog, help) and "challenge" (the table and its
// pockets, the stage built from the chosen stage prefab, the intro, the HUD, the pause board and
// the result window). Stage prefabs (a Ruler, an ObjectList and balls) are kept under an inactive
// holder, as assets are. Physics is not simulated: Shoot drags through BallTouchManager, and the
// test moves, pockets and stops the balls itself (Pocket, Hit, Settle).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One stage prefab's ruler and balls.</summary>
public class Stage
{
    /// <summary>
    /// Stage defaults: an Over judge with one shot, a target of one, one red ball and the LeftBack
    /// pocket. Every field is copied onto the Ruler by ChallengeGame.StagePrefab.
    /// </summary>
    public Ruler.JudgeType Judge = Ruler.JudgeType.Over;
    /// <summary>
    /// Shots becomes ruler.haveBall, Target becomes ruler.redBallNumber and Reds is how many red
    /// balls are made.
    /// </summary>
    public int Shots = 1, Target = 1, Reds = 1;
    /// <summary>
    /// Only sets ruler.redBallNumberSpecified; Black adds a black ball and sets haveBlackBall;
    /// PositionReset is copied as it stands.
    /// </summary>
    public bool Only, Black, PositionReset;
    public Ruler.SelectPoket Pocket = Ruler.SelectPoket.LeftBack;
    /// <summary>For BallInOrder: the red balls (by index) in the order they must go in.</summary>
    public int[] Order = new int[0];
}

/// <summary>SaveLoad's cache forgotten, as in a new run of the player.</summary>
public class FreshSaveLoad : SaveLoad
{
    /// <summary>
    /// Sets SaveLoad's static _data to null; deriving from SaveLoad is what gives this class access
    /// to the field.
    /// </summary>
    public static void Forget() => _data = null;
}

/// <summary>
/// Host for the challenge mode: it keeps the persistent managers and the objects of the scene built
/// last. It also keeps the stage table that PlayScene.Make reads when it builds the prefabs.
/// </summary>
public class ChallengeGame
{
    /// <summary>
    /// Horizontal spacing between areas: area a sits at x = a * 640, and the scroll anchors and the
    /// manager's areaDistance use the same figure.
    /// </summary>
    public const float AreaDistance = 640f;
    public AudioManager Audio;
    public FadeManager Fade;
    public AdManager Ads;
    public SelectScene Select;
    public PlayScene Play;
    /// <summary>The stage prefabs by stage number (StageBallObject.StageObject's index); stages not listed are plain Over stages.</summary>
    public readonly Dictionary<int, Stage> Stages = new Dictionary<int, Stage>();

    /// <summary>
    /// Each instance adds its own handler to SceneLoaded, so every later load of a challenge scene
    /// goes through Loaded.
    /// </summary>
    public ChallengeGame() => PlayerLoop.SceneLoaded += Loaded;

    void Loaded(string scene)
    {
        // Matched in lower case, so "Select" and "select", "Challenge" and "challenge" build the
        // same scene; any other name builds nothing. Each load makes a fresh SelectScene or
        // PlayScene, replacing the field, which is why a reloaded stage is a different PlayScene
        // object.
        switch (scene.ToLowerInvariant())
        {
            case "select": Select = new SelectScene(); PlayerLoop.BuildScene(Select.Make); break;
            case "challenge": Play = new PlayScene(this); PlayerLoop.BuildScene(Play.Make); break;
        }
    }

    /// <summary>Starts the player in the Select scene.</summary>
    public SelectScene StartSelect()
    {
        // The scene is first named and given the managers, then its contents are built by calling
        // Loaded directly, and one frame runs the new objects' startup.
        PlayerLoop.BuildScene(() => { UnityEngine.SceneManagement.SceneManager.SetActiveSceneName("Select"); Managers(); });
        Loaded("Select");
        PlayerLoop.RunFrame();
        return Select;
    }

    /// <summary>Starts the player in the challenge scene with the stage in the given slot chosen, as Select leaves it (stage slot + 1).</summary>
    public PlayScene StartChallenge(int slot)
    {
        // Slots map to stage numbers one up: StageNumArray[i] = i + 1, so slot 3 selects stage 4.
        for (int i = 0; i < SaveLoad.StageCount; i++) SaveLoad.data.tempData.StageNumArray[i] = i + 1;
        SaveLoad.data.tempData.selectedArrayNum = slot;
        PlayerLoop.BuildScene(() => { UnityEngine.SceneManagement.SceneManager.SetActiveSceneName("challenge"); Managers(); });
        Loaded("challenge");
        PlayerLoop.RunFrame();
        return Play;
    }

    /// <summary>The persistent managers (sound, fade, ads with their native-ad panels).</summary>
    void Managers() => Audio = TitleScene.Managers(out Fade, out Ads);


    /// <summary>
    /// Object, button and sprite helpers pass through to TitleScene's, so both modes build objects
    /// the same way.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) => TitleScene.Obj(name, parent, x, y, z);

    public static tk2dButton Button(string name, Transform parent, GameObject target, string message, float x = 0, float y = 0) =>
        TitleScene.Button(name, parent, target, message, x, y);

    /// <summary>
    /// Sprite returns the tk2dSprite component; SpriteObj returns its object. With active false the
    /// object is made and then switched off.
    /// </summary>
    public static tk2dSprite Sprite(string name, Transform parent, bool active = true) => SpriteObj(name, parent, active).GetComponent<tk2dSprite>();

    public static GameObject SpriteObj(string name, Transform parent, bool active = true)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<tk2dSprite>();
        go.SetActive(active);
        return go;
    }

    /// <summary>A stage prefab: the cue ball, the red balls, a black ball if asked, the ruler and the ball list.</summary>
    public static GameObject StagePrefab(int stageNo, Stage stage, Transform holder)
    {
        // The root is named by two-digit stage number, for example stage 5 gives "Stage_05".
        GameObject root = Obj("Stage_" + stageNo.ToString("00"), holder);
        // The cue ball is always element 0, at z -400, ahead of the reds.
        var balls = new List<GameObject> { Ball("biriyadoBall_00", root.transform, 0, -400) };
        // Reds are centred on x 0, 80 apart, at z 200: two reds give (i - 0.5) * 80 = -40 and 40;
        // three give -80, 0 and 80.
        for (int i = 0; i < stage.Reds; i++) balls.Add(Ball("biriyadoBall_Red", root.transform, (i - (stage.Reds - 1) / 2f) * 80, 200));
        if (stage.Black) balls.Add(Ball("biriyadoBall_Black", root.transform, 0, 0));
        // Only the cue gets BallShot. BlackBallHit goes on the last ball, which is the black one
        // whenever Black is set.
        balls[0].AddComponent<BallShot>();
        if (stage.Black) balls[^1].AddComponent<BlackBallHit>();
        root.AddComponent<ObjectList>().BallObjectList = balls.ToArray();
        Ruler ruler = root.AddComponent<Ruler>();
        ruler.judgeType = stage.Judge;
        ruler.haveBall = stage.Shots;
        ruler.redBallNumber = stage.Target;
        ruler.redBallNumberSpecified = stage.Only;
        ruler.haveBlackBall = stage.Black;
        ruler.PositionReset = stage.PositionReset;
        ruler.SelectPoketPos = stage.Pocket;
        // Order indexes the reds, so 1 + i skips the cue at index 0: Order {1, 0} gives balls[2]
        // then balls[1]. ToList runs at once, so an index not below Reds throws here.
        ruler.OrderBall = stage.Order.Select(i => balls[1 + i]).ToList();
        return root;
    }

    /// <summary>
    /// A ball: tagged "Ball", with a rigidbody, a collider of radius 25, a renderer and an audio
    /// source. Its BallManager starts alive and has short ball and wall clips; the ball is placed
    /// at y 0 and the given x and z.
    /// </summary>
    static GameObject Ball(string name, Transform parent, float x, float z)
    {
        GameObject go = Obj(name, parent, x, 0, z);
        go.tag = "Ball";
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().radius = 25f;
        go.AddComponent<MeshRenderer>();
        go.AddComponent<AudioSource>();
        BallManager manager = go.AddComponent<BallManager>();
        manager.LifeFlg = true;
        manager.BallSe = AudioClip.Create("ball", 0.2f);
        manager.WallSe = AudioClip.Create("wall", 0.2f);
        go.AddComponent<GravitySensor>();
        go.AddComponent<BallWakeUp>();
        return go;
    }
}

/// <summary>
/// Builds the Select scene: the manager, the scroll view, the arrows, the popup, the dialog and
/// help, then nine areas of nine stage buttons each, with every area registered in the manager's
/// challengeList.
/// </summary>
public class SelectScene
{
    public ChallengeSelectManager Manager;
    public ScrollManager Scroll;
    public ChallengeLevel[] Areas = new ChallengeLevel[9];
    public tk2dButton[][] StageButtons = new tk2dButton[9][];
    public tk2dButton[] LockButtons = new tk2dButton[9];
    public tk2dButton Yes, No, Back, NextArrow, BackArrow, NextSkip, BackSkip, HelpClose, DialogClose;
    public GameObject Popup, Dialog, Help;
    public TextMesh DialogText;

    public void Make()
    {
        // The manager comes before the scroll: its Start registers Init, which the scroll's Start calls.
        GameObject managerObj = ChallengeGame.Obj("ChallengeSelectManager");
        Manager = managerObj.AddComponent<ChallengeSelectManager>();
        Manager.areaDistance = ChallengeGame.AreaDistance;

        // The view scrolls over the areas: a drag to the left moves it to the right, to the next area.
        Scroll = ChallengeGame.Obj("ScrollView").AddComponent<ScrollManager>();
        Scroll.mScrollTypeHorizon = ScrollManager.SCROLL_TYPE.RIGHT;
        // Nine anchors, one per area, at x 0, 640 and so on up to 5120; with auto-scroll on, the
        // view settles on the nearest of them.
        Scroll.mAutoScrollAnchor = Enumerable.Range(0, 9).Select(a => new Vector3(a * ChallengeGame.AreaDistance, 0, 0)).ToArray();
        Scroll.AUTO_SCROLL_FLG = true;
        Scroll.AUTO_SCROLL_SPEED = 10f;
        Scroll.AUTO_SCROLL_NEED_LENGTH = 100f;
        Scroll.EFFECTIVE_NEED_LENGTH = new Vector2(20f, 0f);
        Scroll.SCROLL_OVER_LENGTH = new Vector3(100f, 0f, 0f);
        Manager.scrollObj = Scroll;
        ChallengeGame.Obj("TouchManager").AddComponent<TouchManager>();

        Transform ui = ChallengeGame.Obj("UI").transform;
        // Index 0 is the back arrow and 1 the next arrow; the skip variants sit 100 lower at the
        // same x.
        BackArrow = Arrow(ui, 0, "BackStageArrow", false, -280);
        NextArrow = Arrow(ui, 1, "NextStageArrow", false, 280);
        BackSkip = Arrow(ui, 0, "BackStageArrowSkip", true, -280);
        NextSkip = Arrow(ui, 1, "NextStageArrowSkip", true, 280);
        Manager.NumSpriteSingle = ChallengeGame.Sprite("LevelNo", ui);
        Manager.NumSpriteDouble = new[] { ChallengeGame.Sprite("LevelNo_1", ui), ChallengeGame.Sprite("LevelNo_10", ui) };
        Manager.selectFadeBackSprite = ChallengeGame.Sprite("SelectFadeBack", ui, false);
        Back = ChallengeGame.Button("BackButton", ui, managerObj, "BackButtonDown", -250, 500);

        // The popup starts at zero scale, 50 in front of the UI, and inactive.
        Popup = ChallengeGame.Obj("Popup", ui, 0, 0, -50);
        Popup.transform.localScale = Vector3.zero;
        Manager.popupObj = Popup;
        Manager.stageSprite = ChallengeGame.Sprite("StagePreview", Popup.transform);
        Yes = ChallengeGame.Button("YesButton", Popup.transform, managerObj, "YesButtonDown", 100, -200);
        No = ChallengeGame.Button("NoButton", Popup.transform, managerObj, "NoButtonDown", -100, -200);
        Popup.SetActive(false);

        Dialog = ChallengeGame.Obj("Dialog", ui);
        DialogText = ChallengeGame.Obj("DialogText", Dialog.transform).AddComponent<TextMesh>();
        Dialog.AddComponent<ChallengeSelectDialog>().dialogText = DialogText;
        DialogClose = ChallengeGame.Button("DialogClose", Dialog.transform, managerObj, "DialogClose", 0, -150);
        Dialog.SetActive(false);
        Manager.dialogObj = Dialog;
        Help = ChallengeGame.Obj("Help", ui);
        HelpClose = ChallengeGame.Button("HelpClose", Help.transform, managerObj, "HelpClose");
        Help.SetActive(false);
        Manager.helpObj = Help;
        Manager.debugObj = ChallengeGame.Obj("Debug", ui);
        Manager.debugObj.SetActive(false);

        GameObject prefabs = ChallengeGame.Obj("Prefabs");
        // The holder is switched off so the release effect under it is not live in the scene.
        prefabs.SetActive(false);
        GameObject releaseEffect = ChallengeGame.Obj("ReleaseEffect", prefabs.transform);
        for (int a = 0; a < 9; a++)
        {
            // Area a is placed at x = a * 640, in step with its scroll anchor.
            GameObject areaObj = ChallengeGame.Obj("Area_" + a, null, a * ChallengeGame.AreaDistance);
            ChallengeLevel area = Areas[a] = areaObj.AddComponent<ChallengeLevel>();
            area.levelNo = a;
            area.challengeSelectManager = Manager;
            area.releaseEffect = releaseEffect;
            StageButtons[a] = new tk2dButton[9];
            area.challengeButton = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                // Stage numbers run 1 to 81 in area order: area 1, button 2 is 1 * 9 + 2 + 1 = 12.
                int stageNo = a * 9 + i + 1;
                // Buttons form a 3 by 3 grid: columns at -180, 0 and 180 from the area's x, rows
                // at y 200, 20 and -160.
                GameObject buttonObj = ChallengeGame.Obj("Stage_" + stageNo.ToString("00"), areaObj.transform, a * ChallengeGame.AreaDistance + (i % 3 - 1) * 180, 200 - i / 3 * 180);
                buttonObj.AddComponent<tk2dSprite>().SetSprite("stage_" + stageNo.ToString("00"));
                ThisStageNoSet no = buttonObj.AddComponent<ThisStageNoSet>();
                no.StageNo = stageNo;
                no.challengeSelectManager = Manager;
                no.starSprite = ChallengeGame.Sprite("Challenge_Star", buttonObj.transform, false);
                tk2dButton button = StageButtons[a][i] = buttonObj.AddComponent<tk2dButton>();
                // Each stage button sends StageGo to its own object, where its ThisStageNoSet is.
                button.targetObject = buttonObj;
                button.messageName = "StageGo";
                area.challengeButton[i] = buttonObj;
            }
            // A locked area is covered by a dark sprite that carries the lock and takes the taps.
            GameObject cover = ChallengeGame.SpriteObj("BackFade", areaObj.transform);
            area.backFadeSprite = cover.GetComponent<tk2dSprite>();
            // The cover darkens the area to 40% black.
            area.backFadeSprite.color = new Color(0, 0, 0, 0.4f);
            LockButtons[a] = cover.AddComponent<tk2dButton>();
            LockButtons[a].targetObject = managerObj;
            // A tap on a locked area's cover sends RockButtonDown to the manager.
            LockButtons[a].messageName = "RockButtonDown";
            Transform lockBase = ChallengeGame.Obj("Lock", cover.transform, a * ChallengeGame.AreaDistance).transform;
            area.lockSprite = new[] { ChallengeGame.Sprite("LockBody", lockBase), ChallengeGame.Sprite("LockShackle", lockBase) };
            // The cover is built inactive.
            cover.SetActive(false);
            Manager.challengeList[a] = area;
        }
    }

    /// <summary>
    /// The arrow's object name doubles as the message sent to the manager. Skip arrows fill the
    /// manager's skip arrays at the given index, the others the plain arrays.
    /// </summary>
    tk2dButton Arrow(Transform ui, int no, string message, bool skip, float x)
    {
        tk2dButton button = ChallengeGame.Button(message, ui, Manager.gameObject, message, x, skip ? -100 : 0);
        if (skip) { Manager.ArrowButton_ButtonSkip[no] = button; Manager.ArrowButton_SpriteSkip[no] = button.GetComponent<tk2dSprite>(); }
        else { Manager.ArrowButton_Button[no] = button; Manager.ArrowButton_Sprite[no] = button.GetComponent<tk2dSprite>(); }
        return button;
    }

    /// <summary>A finger drag across the screen, a few pixels a frame, then the release.</summary>
    public static void Drag(float fromX, float toX, int frames = 10) => Host.Drag(new Vector2(fromX, 500), new Vector2(toX, 500), frames);
}

/// <summary>
/// Builds the challenge scene and drives it: Make wires the game master, pause board, table,
/// pockets, HUD, intro, result window and stage prefabs. The later methods play the player's input
/// and move the balls by hand.
/// </summary>
public class PlayScene
{
    /// <summary>
    /// Used only in Make, to look up the configured stages.
    /// </summary>
    readonly ChallengeGame game;
    public ChallengeProduction Production;
    public SettingChallengeMode Setting;
    public ChallengeMaster Master;
    public ChallengeRules Rules;
    public BallTouchManager Touch;
    public ArrowRote Arrow;
    public BallControlUIMaster BallControl;
    public ChallengePauseState Pause;
    public Pausable Pausable;
    public ResultWindowResize MissionWindow;
    public MultipleAchAnim StartAnim;
    public ResultFade MissionBg, Dimmer, PauseDimmer;
    public GameObject ResultWindow, PauseWindow;
    public ChallengeResultWindowAnimMaster Result;
    public tk2dButton PauseButton, ControlButton, ResetButton, ResumeButton, NextButton, RetryButton, SelectButton, TwitterButton;
    public BallNumberUI ShotsLeft;
    public SelectHole SelectHoles;
    public Collider[] Holes = new Collider[6];
    public OrederBallEffect OrderMarks;
    public MeshRenderer CueBallLook;
    public Material[] CueBallDesigns;

    public PlayScene(ChallengeGame game) => this.game = game;

    /// <summary>
    /// The balls come from the master's BallObj list, so they exist only once the stage has been
    /// loaded. Cue is its first entry; BlackBall is null when the stage has none.
    /// </summary>
    public List<GameObject> Balls => Master.BallObj;
    public GameObject Cue => Balls[0];
    public GameObject[] Reds => Balls.Where(b => b.name == "biriyadoBall_Red").ToArray();
    public GameObject BlackBall => Balls.FirstOrDefault(b => b.name == "biriyadoBall_Black");

    public void Make()
    {
        // The camera sits 200 above the table and looks straight down; an orthographic size of
        // half the screen height makes one world unit one pixel.
        var camera = ChallengeGame.Obj("Main Camera", null, 0, 200, 0).AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.orthographicSize = Screen.height / 2f;
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);

        // The game master's scripts: the production first, since its Start holds back the others.
        GameObject master = ChallengeGame.Obj("GameMaster");
        Production = master.AddComponent<ChallengeProduction>();
        Setting = master.AddComponent<SettingChallengeMode>();
        Master = master.AddComponent<ChallengeMaster>();
        Rules = master.AddComponent<ChallengeRules>();
        Production.SettingChallengeMode = Setting;
        Production.ChallengeMaster = Master;
        Production.ChallengeRules = Rules;
        Master.stopInterval = 0.5f;
        GameObject prefabs = ChallengeGame.Obj("Prefabs");
        prefabs.SetActive(false);
        Master.RedBall = ChallengeGame.Obj("biriyadoBall_Red", prefabs.transform);
        Rules.ChallengeMaster = Master;
        Rules.ChallengeProduction = Production;
        // Both order lists start empty.
        Rules.DedBallOrder = new List<GameObject>();
        Rules.DedBallOrderBall = new List<GameObject>();
        Setting.ChallengeMaster = Master;
        Setting.Rule = Rules;

        // The pause board holds the table, the stage and the shot input.
        GameObject board = ChallengeGame.Obj("PausaMaster");
        Pausable = board.AddComponent<Pausable>();
        Production.pausable = Pausable;
        Setting.PauseMaster = board;
        GameObject table = ChallengeGame.Obj("Table", board.transform, 0, -30, 0);
        // The table is 800 wide and 1500 deep, its collider matching the scale.
        table.transform.localScale = new Vector3(800, 10, 1500);
        table.AddComponent<BoxCollider>();
        table.tag = "Yuka";
        table.layer = 8;                                               // the layer the touch mask takes
        GameObject selectHoles = ChallengeGame.Obj("SelectHoles", board.transform);
        SelectHoles = selectHoles.AddComponent<SelectHole>();
        Setting.SelectHoleSc = SelectHoles;
        string[] pocketNames = { "LeftBack", "LeftCenter", "LeftBefore", "RightBack", "RightCenter", "RightBefore" };
        for (int i = 0; i < 6; i++)
        {
            // Pockets 0 to 2 are on the left at x -400, 3 to 5 on the right at x 400. Back, centre
            // and front sit at z 700, 0 and -700, so pocket 4, RightCenter, is at (400, -60, 0).
            float x = i < 3 ? -400 : 400, z = 700 - (i % 3) * 700;
            GameObject hole = ChallengeGame.Obj("Hole_" + pocketNames[i], board.transform, x, -60, z);
            hole.tag = "Hole";
            Holes[i] = hole.AddComponent<SphereCollider>();
            Holes[i].isTrigger = true;
            // Each lit pocket lies 20 above its own pocket and starts inactive.
            GameObject lit = ChallengeGame.Obj("SelectHole_" + pocketNames[i], selectHoles.transform, x, -40, z);
            lit.tag = "SelectHole";
            lit.AddComponent<SphereCollider>().isTrigger = true;
            lit.SetActive(false);
            SelectHoles.SelectHoleObj[i] = lit;
        }

        GameObject touch = ChallengeGame.Obj("TouchManager", board.transform);
        Touch = touch.AddComponent<BallTouchManager>();
        touch.AddComponent<AudioSource>().clip = AudioClip.Create("shot", 0.5f);
        Touch.ChallengeMaster = Master;
        // 256 is 1 << 8, the table's layer, so touches register on the table only.
        Touch.Mask = 256;
        Touch.MinDistance = 20f;
        Touch.ArrowIcon = ChallengeGame.Obj("ArrowIcon", touch.transform);
        Touch.ArrowIcon.AddComponent<MeshRenderer>();
        Touch.LineManager = ChallengeGame.Obj("LineManager", touch.transform);
        GameObject guide = ChallengeGame.Obj("GuidManager", touch.transform);
        // One GuidManager serves both the touch manager and the setting.
        Touch.GuidManager = Setting.GuidManager = guide.AddComponent<GuidManager>();
        Touch.GuidManager.guidLine = guide.AddComponent<LineRenderer>();
        Touch.GuidManager.TouchManager = Touch;
        Master.BallTouchManager = Touch;
        Setting.BallTouchManager = Touch;
        Production.TouchManager = touch;

        Arrow = ChallengeGame.Obj("Arrow").AddComponent<ArrowRote>();
        Arrow.TouchManager = Touch;
        Production.ArrowRote = Setting.ArrowRore = Arrow;

        // The cue ball is drawn by a stand-in ball that follows it and grows as it jumps.
        GameObject look = ChallengeGame.Obj("biriyadoBall_00_JumpBallDamy");
        CueBallLook = look.AddComponent<MeshRenderer>();
        Setting.JumpBallScale = look.AddComponent<JumpBallScale>();
        CueBallDesigns = Enumerable.Range(0, 4).Select(i => new Material { name = "WhiteBall_" + i }).ToArray();   // one per design the picker offers
        MatchScene.Set(Production, "biriyadoBall_00_JumpBallDamy_Renderer", CueBallLook);
        MatchScene.Set(Production, "WhiteBallTextures", CueBallDesigns);
        Setting.WhiteBallCam = ChallengeGame.Obj("WhiteBallCam").AddComponent<Camera>();
        Setting.NormalBallMaterial_mission = new PhysicMaterial("NormalBall");
        Setting.JumpBallMaterial_mission = new PhysicMaterial("JumpBall");
        Setting.WallPhysicMaterial = new PhysicMaterial("Wall");
        GameObject particle = ChallengeGame.Obj("ShotOkParticle");
        Setting.ShotOkParticlePos = particle.AddComponent<ShotOkParticlePos>();
        Setting.ShotOkParticlePos.ChallengeProduction = Production;
        // The particle starts disabled.
        Setting.ShotOkParticlePos.enabled = false;

        // The strike-point window and its button.
        GameObject control = ChallengeGame.Obj("BallControlWindowMaster", null, 0, -700);
        BallControl = Setting.BallControlUIMaster = control.AddComponent<BallControlUIMaster>();
        BallControl.WindowDownPos = ChallengeGame.Obj("WindowDownPos", null, 0, -700);
        BallControl.WindowUpPos = ChallengeGame.Obj("WindowUpPos", null, 0, -300);
        BallControl.WindowMove = control.AddComponent<Splitemove>();
        BallControl.WindowMove.target = BallControl.WindowDownPos;
        Production.GyroControlWindowMove_Splitemove = BallControl.WindowMove;

        Transform hud = ChallengeGame.Obj("HUD").transform;
        GameObject pause = ChallengeGame.Obj("PauseState", hud);
        Pause = pause.AddComponent<ChallengePauseState>();
        Pause.cp = Production;
        Pause.Pausable = Pausable;
        PauseDimmer = Pause.ResultFade = TitleScene.FadeOverlay("PauseFade", hud);
        PauseWindow = Pause.HelpWindow = ChallengeGame.Obj("PauseWindow", hud);
        // Both pause buttons talk to the same ChallengePauseState: Pause sends PauseOn and Resume
        // sends PauseOff.
        ResumeButton = ChallengeGame.Button("ResumeButton", PauseWindow.transform, pause, "PauseOff");
        PauseWindow.SetActive(false);
        PauseButton = ChallengeGame.Button("PauseButton", hud, pause, "PauseOn", 250, 500);
        ControlButton = ChallengeGame.Button("BallControlButton", hud, control, "MoveChange", 250, -500);
        Production.GyroControlButton_ButtonSpriteChange = ControlButton.gameObject.AddComponent<ButtonSpriteChange>();
        Production.GyroControlButton_ButtonSpriteChange.BottonSprite = ControlButton.GetComponent<tk2dSprite>();
        ResetButton = ChallengeGame.Button("ResetButton", hud, master, "Reset", -250, 500);
        // These three are the HUD buttons the production switches on and off together, as the
        // pause test checks.
        Production.UIButton = new[] { PauseButton, ControlButton, ResetButton };
        ShotsLeft = ChallengeGame.Obj("BallNumberUI", hud).AddComponent<BallNumberUI>();
        ShotsLeft.ChallengeRules = Rules;
        // Six sprites show the shots left.
        for (int i = 0; i < 6; i++) ShotsLeft.BallSprite[i] = ChallengeGame.SpriteObj("Ball_" + i, ShotsLeft.transform);
        GameObject order = ChallengeGame.Obj("OrderEffect", hud);
        OrderMarks = Rules.OrderEffect = Setting.OrderEffect = order.AddComponent<OrederBallEffect>();
        // The two order marks, Next and AfterNext, start off, and so does their parent.
        OrderMarks.Effect = new[] { ChallengeGame.SpriteObj("Next", order.transform, false), ChallengeGame.SpriteObj("AfterNext", order.transform, false) };
        order.SetActive(false);

        // The mission: its text in the window that opens for the intro, and the rule shown in play.
        GameObject localize = ChallengeGame.Obj("Localize_Challenge", hud);
        Setting.Localize_Challenge = localize.AddComponent<Localize_Challenge>();
        Setting.Localize_Challenge.OperationHelpWindow = new[] { ChallengeGame.Obj("OperationHelp_Jp", localize.transform), ChallengeGame.Obj("OperationHelp_Eng", localize.transform) };
        GameObject window = ChallengeGame.Obj("MissionWindow", hud);
        // The mission window starts at zero width, so a scale x still at 0 shows it never opened.
        window.transform.localScale = new Vector3(0, 0, 1);
        MissionWindow = Production.ResizeAnimation = window.AddComponent<ResultWindowResize>();
        Setting.MissionText = ChallengeGame.Obj("MissionText", window.transform).AddComponent<TextMesh>();
        Production.ChallengeRule = ChallengeGame.Obj("ChallengeRule", hud);
        MissionBg = Production.MissionBg = TitleScene.FadeOverlay("MissionBg", hud);
        Dimmer = Production.ResultFade = TitleScene.FadeOverlay("ResultFade", hud);
        GameObject start = ChallengeGame.Obj("GameStart", hud);
        StartAnim = Production.GameStertAnim = start.AddComponent<MultipleAchAnim>();
        StartAnim.MySprite = new[] { ChallengeGame.Sprite("GameStartText", start.transform) };
        start.SetActive(false);

        // The result window, shown when the stage is judged.
        ResultWindow = ChallengeGame.Obj("ResultWindow", hud);
        Result = Production.ChallengeResultWindowAnimMaster = ResultWindow.AddComponent<ChallengeResultWindowAnimMaster>();
        Production.ResultWindowUI = ResultWindow;
        Result.Pausable = Pausable;
        Transform r = ResultWindow.transform;
        // Next sends SceneSet to StageChenge, Retry sends ChallengeAgain to the game master, and
        // the mission button sends SceneSet to a SeneChenge aimed at "Select".
        StageChenge next = ChallengeGame.Obj("StageChenge", r).AddComponent<StageChenge>();
        SeneChenge toSelect = ChallengeGame.Obj("SeneChenge", r).AddComponent<SeneChenge>();
        toSelect.Scene = "Select";
        NextButton = ChallengeGame.Button("NextButton", r, next.gameObject, "SceneSet");
        RetryButton = ChallengeGame.Button("RetryButton", r, master, "ChallengeAgain");
        SelectButton = ChallengeGame.Button("MissionButton", r, toSelect.gameObject, "SceneSet");
        Result.buttonNext = NextButton.gameObject;
        Result.buttonRetry = RetryButton.gameObject;
        Result.buttonMission = SelectButton.gameObject;
        Result.buttonLine = ChallengeGame.SpriteObj("LineButton", r);
        GameObject share = ChallengeGame.Obj("ExternalAccessButton", r);
        share.AddComponent<ExternalAccessButton>();
        TwitterButton = ChallengeGame.Button("TwitterButton", r, share, "TwitterButtonOn");
        Result.buttonTwitter = TwitterButton.gameObject;
        Result.buttonTitle = ChallengeGame.SpriteObj("TitleButton", r);
        Result.textMissionClear = ChallengeGame.SpriteObj("MissionClearText", r);
        Result.textMissionFailure = ChallengeGame.SpriteObj("MissionFailureText", r);
        Result.textClear = ChallengeGame.SpriteObj("ClearText", r);
        Result.textFailure = ChallengeGame.SpriteObj("FailureText", r);
        Result.imgStar = ChallengeGame.SpriteObj("Star", r);
        Result.imgStarFrame = ChallengeGame.SpriteObj("StarFrame", r);
        Result.imgStarWing = ChallengeGame.SpriteObj("StarWing", r);
        Result.effectStardust = ChallengeGame.Obj("Stardust", r);
        // The result window stays inactive until the stage is judged.
        ResultWindow.SetActive(false);

        // The stage prefabs, by stage number.
        StageBallObject stages = ChallengeGame.Obj("StageBallObject").AddComponent<StageBallObject>();
        // One entry more than StageCount, so stage numbers from 1 index the array directly.
        stages.StageObject = new GameObject[SaveLoad.StageCount + 1];
        int chosen = SaveLoad.data.tempData.selectedStage;
        // Builds prefabs for the chosen stage and every configured one, each once; e.g. chosen 4
        // with stages {1} configured gives 4 then 1. A stage without a configuration gets a
        // default Stage.
        foreach (int no in new[] { chosen }.Concat(game.Stages.Keys).Distinct())
            stages.StageObject[no] = ChallengeGame.StagePrefab(no, game.Stages.TryGetValue(no, out Stage s) ? s : new Stage(), prefabs.transform);
        Setting.StageBallObject = stages;
    }

    // ---- Playing the scene: the player's taps and drags, and the physics the stand-in does not simulate.

    public static void Tap()
    {
        // A tap is one frame with the button down and one with it up.
        Input.SetMouseButton(0, true);
        PlayerLoop.RunFrame();
        Input.SetMouseButton(0, false);
        PlayerLoop.RunFrame();
    }

    /// <summary>Watches the intro (mission window, a tap, the start banner) until play begins.</summary>
    public void PlayIntro()
    {
        // The intro waits at state 2 for a tap; play begins at state 4.
        RunUntil(() => Production.GameState == 2, 5f);
        Tap();
        RunUntil(() => Production.GameState == 4, 5f);
    }

    /// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
    public static void RunUntil(Func<bool> done, float seconds)
    {
        // Time advances 1/60 s per frame, so 5 s allows about 300 frames. The condition is checked
        // before each frame, so a condition already true runs none.
        for (float t = 0; !done(); t += 1f / 60f)
        {
            if (t > seconds) throw new TimeoutException("the scene did not get there in " + seconds + " s");
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>Waits until every ball rests and a shot is allowed.</summary>
    public void WaitForShot() => RunUntil(() => Master.enabled && Master.ShotFlg && Production.GameState == 4, 5f);

    /// <summary>A drag on the table that pulls back from the cue ball: the shot goes the opposite way.</summary>
    public void Shoot(float dx = 0, float dy = -200)
    {
        // The drag starts at screen (320, 400). The default pulls 200 down, so the shot goes up
        // the table; five frames then let it leave.
        var from = new Vector2(320, 400);
        Host.Drag(from, from + new Vector2(dx, dy));
        PlayerLoop.RunSeconds(5f / 60f);
    }

    /// <summary>The ball drops into a pocket: through the pocket's triggers (the lit one only if lit) and below the table.</summary>
    public void Pocket(GameObject ball, int pocket)
    {
        // The pocket's trigger always fires, the lit one only when it is active.
        ball.SendMessage("OnTriggerEnter", Holes[pocket]);
        GameObject lit = SelectHoles.SelectHoleObj[pocket];
        if (lit.activeInHierarchy) ball.SendMessage("OnTriggerEnter", lit.GetComponent<Collider>());
        // The ball ends 280 below the pocket (y -340) and at rest.
        ball.transform.position = Holes[pocket].transform.position + new Vector3(0, -280, 0);
        ball.rigidbody.velocity = Vector3.zero;
    }

    /// <summary>Two balls touch: each gets the collision.</summary>
    public static void Hit(GameObject a, GameObject b)
    {
        // Each ball gets a collision naming the other.
        a.SendMessage("OnCollisionEnter", new Collision(b));
        b.SendMessage("OnCollisionEnter", new Collision(a));
    }

    /// <summary>Every ball comes to rest; the frames run until the shot is judged or another is allowed.</summary>
    public void Settle()
    {
        // Every ball is stopped first. Frames then run until the stage is judged (state 5 or more)
        // or a new shot is allowed once the judgment has stopped.
        foreach (GameObject ball in Balls) ball.rigidbody.velocity = Vector3.zero;
        RunUntil(() => Production.GameState >= 5 || (Master.ShotFlg && Rules.JudgmentStopFlg), 5f);
    }
}
