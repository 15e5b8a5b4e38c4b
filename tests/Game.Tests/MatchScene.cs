// The match scene (EightBall) as a test builds it: the table, sixteen balls, GameMaster with the
// rules, the touch and shot scripts, the HUD, the pause board and the result screen, wired as the
// scene would wire them. Blank objects fill the references no job here reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class MatchScene
{
    public GameMaster GM;
    public EightBallRules Rules;
    public NineBallRules NineRules;
    public OnePocketRules OneRules;
    public GameObject[] Balls = new GameObject[16];
    public BallTouchManager Touch;
    public BallShot Shot;
    public BallControlUIMaster Control;
    public EightBall_AI EightAI;
    public NineBall_AI NineAI;
    public RayScan Scan;
    public CuesManagerScript Cues;
    public PlayerDateUI_EightBall Hud;
    public NineBallResultMaster Result;
    public GamePauseState Pause;
    public PoseManager PoseMenu;
    public Pausable Board;
    public GameObject Wall, Hole, Floor;
    public AudioManager Audio;
    public FadeManager Fade;
    public Camera Cam;

    /// <summary>The pockets' anchors, at the height of the balls' centres.</summary>
    public static readonly Vector3[] Pockets =
    {
        new Vector3(-330, 25, -660), new Vector3(330, 25, -660), new Vector3(-345, 25, 0),
        new Vector3(345, 25, 0), new Vector3(-330, 25, 660), new Vector3(330, 25, 660),
    };

    public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default) => TitleScene.Obj(name, parent, pos.x, pos.y, pos.z);

    /// <summary>Every banner of a rules script (start, turn change, fouls, rack, game set), one per player where it is an array.</summary>
    static void Banners(Component rules)
    {
        foreach (FieldInfo f in rules.GetType().GetFields().Where(f => f.FieldType == typeof(MultipleAchAnim)))
            f.SetValue(rules, Banner(f.Name, rules.transform));
        foreach (FieldInfo f in rules.GetType().GetFields().Where(f => f.FieldType == typeof(MultipleAchAnim[])))
            f.SetValue(rules, Enumerable.Range(1, 4).Select(p => Banner(f.Name + p, rules.transform)).ToArray());
    }

    static MultipleAchAnim Banner(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        var anim = go.AddComponent<MultipleAchAnim>();
        anim.MySprite = new[] { go.AddComponent<tk2dSprite>() };
        go.SetActive(false);
        return anim;
    }

    /// <summary>A pocket's counter: it takes each ball that leaves its trigger.</summary>
    PointBallGet PocketCounter(string name, Transform pocket)
    {
        GameObject go = Obj(name, pocket, pocket.position);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<AudioSource>();
        var counter = go.AddComponent<PointBallGet>();
        counter.GameMaster = GM;
        counter.OnePocketRules = OneRules;
        counter.BallCollider = OneRules.BallCollider;
        return counter;
    }

    /// <summary>A spot tester for the CPU: inside the table and off every ball.</summary>
    DummyHit Probe(string name, Transform field)
    {
        GameObject go = Obj(name, field);
        go.AddComponent<SphereCollider>().radius = 25;
        var hit = go.AddComponent<DummyHit>();
        hit.GameMaster = GM;
        hit.AICollider = true;
        return hit;
    }

    /// <summary>Builds a match with the settings the title saves: game type, players and CPU mode.</summary>
    public static MatchScene Build(int gameType, int people, int cpuMode)
    {
        PlayerPrefs.SetInt("GameTypeNumber", gameType);
        PlayerPrefs.SetInt("People", people);
        PlayerPrefs.SetInt("CPUMode", cpuMode);
        return Build();
    }

    /// <summary>Ball in hand as a player places it: drags the dummy cue ball to a free spot, taps OK once it shows, and
    /// runs until play goes on.</summary>
    public void PlaceCueBall(Vector3 at)
    {
        WaitUntil(() => GM.WhiteBallDummy.activeSelf);
        Host.Drag(Cam.WorldToScreenPoint(GM.WhiteBallDummy.transform.position), Cam.WorldToScreenPoint(at), 10);
        PlayerLoop.RunSeconds(0.2f);
        if (!GM.OKButton.GetComponent<tk2dButton>().Press()) throw new InvalidOperationException("the OK button did not show");
        WaitUntil(() => Ready);
    }

    /// <summary>Builds a match of the saved game type; settings come from PlayerPrefs as the title left them.</summary>
    public static MatchScene Build(Action<MatchScene> extra = null)
    {
        var s = new MatchScene();
        PlayerLoop.BuildScene(() =>
        {
            s.Make();
            extra?.Invoke(s);
            foreach (Component c in Resources.FindObjectsOfTypeAll(typeof(MonoBehaviour)).Cast<Component>().ToArray()) Fill(c);
            // The pocket counters' ball slots are filled in play, empty in the scene.
            foreach (PointBallGet counter in Resources.FindObjectsOfTypeAll(typeof(PointBallGet)))
            {
                counter.GetBall = new GameObject[15];
                counter.GetBallLog = new GameObject[15];
            }
        });
        return s;
    }

    void Make()
    {
        UnityEngine.SceneManagement.SceneManager.SetActiveSceneName("EightBall");
        Audio = TitleScene.Managers(out Fade, out _);
        GameObject cam = Obj("Main Camera", null, new Vector3(0, 1000, 0));
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.tag = "MainCamera";
        Cam = cam.AddComponent<Camera>();
        Cam.orthographicSize = 700;

        // The pause board carries the play field, so pausing freezes it.
        GameObject board = Obj("PausaMaster");
        Board = board.AddComponent<Pausable>();
        Transform field = board.transform;
        Floor = Obj("Yuka", field, new Vector3(0, -5, 0));
        Floor.tag = "Yuka";
        Floor.layer = 11;
        Floor.transform.localScale = new Vector3(800, 10, 1500);
        Floor.AddComponent<BoxCollider>();
        Wall = Obj("Wall", field, new Vector3(0, 25, 700));
        Wall.tag = "Wall";
        Wall.transform.localScale = new Vector3(800, 50, 20);
        Wall.AddComponent<BoxCollider>();
        Hole = Obj("Hole", field, new Vector3(0, -200, 0));
        Hole.tag = "Hole";
        Hole.AddComponent<BoxCollider>().isTrigger = true;
        Hole.SetActive(false);

        GameObject gmObj = Obj("GameMaster", field);
        GM = gmObj.AddComponent<GameMaster>();
        GM.GameTypeNumber = PlayerPrefs.GetInt("GameTypeNumber", 0);
        GM.HoleAnchor = Pockets.Select((p, i) => Obj("HoleAnchor_" + i, field, p)).ToArray();
        GM.stageColor = new[] { Color.white };
        GM.stageColor_CPU = new[] { Color.red };
        GM.FloorColor = new[] { Color.green };

        GameObject controlObj = Obj("BallControlWindowMaster");
        Control = controlObj.AddComponent<BallControlUIMaster>();

        for (int i = 0; i < 16; i++)
        {
            GameObject ball = Obj("biriyadoBall_" + i.ToString("00"), field, new Vector3(-300 + 40 * i, 25, 300));
            ball.tag = "Ball";
            ball.layer = 11;
            ball.AddComponent<SphereCollider>().radius = 25;
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<AudioSource>();
            var manager = ball.AddComponent<BallManager>();
            manager.GameMaster = GM;
            manager.LifeFlg = true;
            manager.StopBall = true;
            ball.AddComponent<GravitySensor>();
            ball.AddComponent<BallNumberData>().BallNumber = i;
            ball.AddComponent<MeshRenderer>();
            Balls[i] = ball;
            GM.BallObj[i] = ball;
            GM.BallManager[i] = manager;
        }
        Shot = Balls[0].AddComponent<BallShot>();
        Shot.GameMaster = GM;
        Shot.BallControlUIMaster = Control;
        Shot.BallCam = Cam;
        Set(GM, "WhiteBallTextures", Enumerable.Range(0, 4).Select(i => new Material { name = "WhiteBall_" + i }).ToArray());   // one per design the picker offers
        GM.CursorAch = Obj("DummyBall_CursorAch", field).AddComponent<PlayerIconAch>();
        GM.CursorAch.gameObject.AddComponent<tk2dSprite>();

        // Touch input: a drag on the table aims, its length sets the power.
        // The rules show and hide the whole touch layer; GameMaster hides its BallTouchManager on the CPU's turn.
        GameObject touchLayer = Obj("TouchManager", field);
        GameObject touchObj = Obj("BallTouchManager", touchLayer.transform);
        Touch = touchObj.AddComponent<BallTouchManager>();
        touchObj.AddComponent<AudioSource>().clip = AudioClip.Create("shot", 0.5f);
        Touch.Shot = Shot;
        Touch.GameMaster = GM;
        Touch.Mask = 1 << 11;
        Touch.MinDistance = 20;
        Touch.myCamera = Cam;
        Touch.ArrowIcon = Obj("ArrowIcon", field);
        Touch.ArrowIcon.AddComponent<MeshRenderer>();
        GM.BallTouchManager = Touch;

        // The dummy cue ball of ball in hand, and the probe that finds a free spot for the 8.
        GameObject dummy = Obj("WhiteBallDummy", field, new Vector3(0, 7, -361));
        dummy.AddComponent<SphereCollider>().radius = 25;
        dummy.AddComponent<MeshRenderer>();
        GM.dummyHit = dummy.AddComponent<DummyHit>();
        GM.dummyHit.GameMaster = GM;
        GM.dummyHit.StartActive = false;
        dummy.AddComponent<Splitemove>().enabled = false;
        GM.WhiteBallDummy = dummy;
        GM.OKButton_SpriteMaster = Obj("OKButton_SpriteMaster", field, new Vector3(0, 30, -500));
        GM.OKButton = Obj("OKButton", GM.OKButton_SpriteMaster.transform);
        var okButton = GM.OKButton.AddComponent<tk2dButton>();
        okButton.targetObject = gmObj;
        okButton.messageName = "BallReInstallationButtonOn";
        GM.OKButton_ButtonScript = okButton;

        GameObject rulesObj = Obj("EightBallRules", field);
        Rules = rulesObj.AddComponent<EightBallRules>();
        Rules.GameMaster = GM;
        Rules.bcum = Control;
        Rules.TouchManager = touchLayer;
        GM.EightBallRules = Rules;
        Banners(Rules);
        var search = Obj("RealtimeNotLifeObjSearch", field).AddComponent<RealtimeNotLifeObjSearch>();
        search.GameMaster = GM;
        Rules.RealtimeNotLifeObjSearch = search;
        var marker = Obj("EightBallTargetMaercer", field).AddComponent<EightBallTargetMaercer>();
        marker.GameMaster = GM;
        marker.RealtimeNotLifeObjSearch = search;
        marker.BallTarget_Rend = Enumerable.Range(0, 7).Select(i => Obj("BallTarget" + i, field).AddComponent<MeshRenderer>()).ToArray();
        Rules.EightBallTargetMaercer = marker;
        var setSearch = Obj("BallSetSearch", field).AddComponent<BallSetSearch>();
        GameObject probe = Obj("BallSetSearch_DummyHit", field);
        probe.AddComponent<SphereCollider>().radius = 25;
        setSearch.DummyHit = probe.AddComponent<DummyHit>();
        setSearch.DummyHit.GameMaster = GM;
        setSearch.DummyHit.EightBallSet = true;
        Set(setSearch, "SetPos", new[] { new Vector3(0, 25, 330), new Vector3(0, 25, 400), new Vector3(100, 25, 400), new Vector3(-100, 25, 400) }
                .Select((p, i) => Obj("SetPos" + i, field, p).transform).ToArray());
        Rules.BallSetSearch = setSearch;

        // The CPU's scripts (off until GameMaster hands the CPU its turn).
        GameObject aiObj = Obj("CPU", field);
        Scan = aiObj.AddComponent<RayScan>();
        Scan.GameMaster = GM;
        GM.RayScan = Scan;
        Cues = Obj("Cues", field).AddComponent<CuesManagerScript>();
        Cues.WhiteBall = Balls[0];
        // Its three rays start inside the cue ball (the centre and either side), as the scene's gun objects do.
        Scan.gunObj = new[] { -0f, -20f, 20f }.Select((x, i) => Obj("gun" + i, aiObj.transform, new Vector3(x, 0, 0)).transform).ToArray();
        Scan.SetHolecheckGun = new[] { -20f, 20f }.Select((x, i) => Obj("SetHolecheckGun" + i, aiObj.transform, new Vector3(x, 0, 0)).transform).ToArray();
        Scan.mask = (1 << 11) | 1;
        Scan.SetHolecheckMask_HoleMask = 1 << 12;
        Scan.SetHolecheckMask_BallMask = 1 << 11;
        Scan.HoleColliderMaster = Obj("HoleColliderMaster", field);
        foreach (GameObject anchor in GM.HoleAnchor)
        {
            Obj(anchor.name + "_SetHolecheck", anchor.transform, anchor.transform.position);
            GameObject check = Obj("HoleCheck", Scan.HoleColliderMaster.transform, anchor.transform.position);
            check.tag = "HoleCheckColider";
            check.layer = 12;
            check.AddComponent<SphereCollider>().radius = 40;
        }
        Scan.HoleColliderMaster.SetActive(false);
        var anchors = Obj("HitAnchorMaster", field).AddComponent<HitAnchorMaster>();
        anchors.GameMaster = GM;
        anchors.Anchor = new[] { -20f, 20f }.Select((x, i) => Obj("HitAnchor" + i, anchors.transform, new Vector3(x, 0, 25)).transform.gameObject).ToArray();
        GM.BallSetSearch_AICollider = Probe("BallSetSearch_AICollider", field);
        GM.StraightLineSetPosMaster = Obj("StraightLineSetPosMaster", field);
        GM.SetBallPosObj = Obj("SetBallPosObj", GM.StraightLineSetPosMaster.transform, new Vector3(0, 0, -60));
        EightAI = aiObj.AddComponent<EightBall_AI>();
        EightAI.HitAnchorMaster = anchors;
        // The jump probe rides on the object the CPU turns from the cue ball to its target, ahead where a jumped ball lands.
        EightAI.BallSetSearch_JumpBallShotSearch_Rote = Obj("BallSetSearch_JumpBallShotSearch_Rote", field, new Vector3(0, 25, -361));
        EightAI.BallSetSearch_AICollider_JumpBallShotSearch = Probe("JumpBallShotSearch", EightAI.BallSetSearch_JumpBallShotSearch_Rote.transform);
        EightAI.BallSetSearch_AICollider_JumpBallShotSearch.transform.localPosition = new Vector3(0, 0, 100);
        EightAI.BallSetSearch_AICollider_JumpBallShotSearch.StartActive = true;
        EightAI.enabled = false;
        EightAI.GameMaster = GM; EightAI.BallShot = Shot; EightAI.BallTouchManager = Touch; EightAI.EightBallRules = Rules;
        EightAI.CuesManagerScript = Cues; EightAI.RayScan = Scan; EightAI.BallControlUIMaster = Control;
        EightAI.RealtimeNotLifeObjSearch = search;
        GM.EightBall_AI = EightAI;
        NineAI = aiObj.AddComponent<NineBall_AI>();
        NineAI.HitAnchorMaster = anchors;
        NineAI.BallSetSearch_AICollider_JumpBallShotSearch = EightAI.BallSetSearch_AICollider_JumpBallShotSearch;
        NineAI.BallSetSearch_JumpBallShotSearch_Rote = EightAI.BallSetSearch_JumpBallShotSearch_Rote;
        NineAI.enabled = false;
        NineAI.GameMaster = GM; NineAI.BallShot = Shot; NineAI.BallTouchManager = Touch;
        NineAI.CuesManagerScript = Cues; NineAI.RayScan = Scan; NineAI.BallControlUIMaster = Control;
        GM.NineBall_AI = NineAI;

        // HUD.
        Hud = Obj("PlayerDateUI", null).AddComponent<PlayerDateUI_EightBall>();
        Hud.GameMaster = GM;
        Hud.PlayerIcon = new GameObject[5];
        Hud.PlayerFont = new GameObject[5];
        var timing = Obj("EightBallButtonTiming", field).AddComponent<EightBallButtonTiming>();
        timing.Rules = Rules; timing.BallControlUI = Control; timing.GM = GM; timing.BallTouchManager = Touch;
        foreach (int type in new[] { 0, 1 })
        {
            var particle = Obj("ShotOkParticle" + type, null).AddComponent<ShotOkParticlePosEightBall>();
            particle.gameObject.AddComponent<ParticleSystem>();
            particle.GM = GM;
            particle.TargetObj = Balls[0];
            particle.EffecType = type;
        }

        // Pause: the pause window outside the board, and its tabs.
        GameObject pauseObj = Obj("GamePauseState");
        Pause = pauseObj.AddComponent<GamePauseState>();
        Pause.Pausable = Board;
        Pause.HelpWindow = Obj("PauseWindow");
        Pause.ResultFade = TitleScene.FadeOverlay("ResultFade");
        Pause.PauseButton = timing.Pausebutton = Obj("PauseButton").AddComponent<tk2dButton>();
        Pause.PauseButton.targetObject = pauseObj;
        Pause.PauseButton.messageName = "PauseOn";
        Pause.BreakingBallButton = timing.BreakingBallButton = Obj("BreakingBallButton").AddComponent<tk2dButton>();
        PoseMenu = Obj("PoseManager", Pause.HelpWindow.transform).AddComponent<PoseManager>();
        PoseMenu.PoseMode = new[] { Obj("SoundPage", PoseMenu.transform), Obj("RulePage", PoseMenu.transform), Obj("OptionPage", PoseMenu.transform) };
        PoseMenu.ButtonSpriteChange = PoseMenu.PoseMode.Select(p => p.AddComponent<ButtonSpriteChange>()).ToArray();
        Pause.HelpWindow.SetActive(false);

        // The result screen, shown when the rules hand it the winner.
        GameObject result = Obj("NineBallResultMaster");
        Result = result.AddComponent<NineBallResultMaster>();
        Result.Pausable = Board;
        foreach (string name in new[] { "textResult", "textWinner", "textPlayer", "imgStarWing" })
        {
            GameObject part = Obj(name, result.transform);
            part.AddComponent<tk2dSprite>();
            typeof(NineBallResultMaster).GetField(name).SetValue(Result, part);
        }
        result.SetActive(false);

        // The triangle of fifteen spots.
        Vector3 apex = new Vector3(0, 25, 330);
        var slots = new List<Vector3>();
        for (int row = 0; row < 5; row++)
            for (int k = 0; k <= row; k++)
                slots.Add(apex + new Vector3((k - row / 2f) * 52, 0, row * 46));

        // Nine-ball: a diamond of nine spots; the re-spot collider slides off balls on the foot spot.
        NineRules = Obj("NineBallRules", field).AddComponent<NineBallRules>();
        NineRules.GameMaster = GM;
        NineRules.bcum = Control;
        NineRules.TouchManager = touchLayer;
        GM.NineBallRules = NineRules;
        NineAI.NineBallRules = NineRules;
        Banners(NineRules);
        Vector3[] diamond = { new Vector3(0, 25, 330), new Vector3(-26, 25, 376), new Vector3(26, 25, 376), new Vector3(-52, 25, 422),
            new Vector3(52, 25, 422), new Vector3(-26, 25, 468), new Vector3(26, 25, 468), new Vector3(0, 25, 514), new Vector3(0, 25, 422) };
        NineRules.NineBallStartPosObj = diamond.Select((p, i) => Obj("NineBallStartPos" + i, field, p)).ToArray();
        NineRules.BallCollider = Obj("NineBallCollider", field);
        NineRules.BallCollider.AddComponent<SphereCollider>().isTrigger = true;
        NineRules.BallCollider.AddComponent<NineBallSet>().NineBallRules = NineRules;
        NineRules.BallCollider.SetActive(false);

        // One-pocket: fifteen start spots, a pocket of each player's own, and the two holes that hold balls pocketed elsewhere.
        OneRules = Obj("OnePocketRules", field).AddComponent<OnePocketRules>();
        OneRules.GameMaster = GM;
        OneRules.TouchManager = touchLayer;
        GM.OnePocketRules = OneRules;
        Banners(OneRules);
        OneRules.OnePocketStartPosObj = slots.Select((p, i) => Obj("OnePocketStartPos" + i, field, p)).ToArray();
        OneRules.WhiteBallDummy = dummy;
        OneRules.dummyHit = GM.dummyHit;
        OneRules.BallCollider = Obj("BallCollider", field);
        OneRules.BallCollider.AddComponent<SphereCollider>().isTrigger = true;
        OneRules.BallCollider.AddComponent<BallSet>().OnePocketRules = OneRules;
        OneRules.BallCollider.SetActive(false);
        OneRules.PointBallGet = Enumerable.Range(0, 4).Select(i => PocketCounter("PointCollider" + (i + 1), GM.HoleAnchor[i].transform)).ToArray();
        OneRules.PointCollider = OneRules.PointBallGet.Select(p => p.gameObject).ToArray();
        foreach (GameObject pocket in OneRules.PointCollider) pocket.SetActive(false);
        OneRules.HoleCollider = new[] { PocketCounter("Hole", GM.HoleAnchor[4].transform).gameObject, PocketCounter("Hole", GM.HoleAnchor[5].transform).gameObject };

        Rules.Result = NineRules.Result = Result;
        var contacts = Obj("TriggerContacts").AddComponent<TriggerContacts>();
        contacts.Balls = Balls;
        contacts.Probes = new[] { NineRules.BallCollider, OneRules.BallCollider };
        if (GM.GameTypeNumber != 1) return;

        // Eight-ball racks the fifteen balls; made last so its Start follows the rules' Start.
        var rack = Obj("StartTheBallPlacement_8Ball", field).AddComponent<StartTheBallPlacement_8Ball>();
        for (int i = 1; i <= 15; i++)
        {
            Balls[i].transform.position = slots[i - 1];
            rack.Pos.Add(Balls[i]);
        }
    }

    /// <summary>The running rule set's state and whether it is playing a banner.</summary>
    public int State => GM.GameTypeNumber == 0 ? NineRules.GameState : GM.GameTypeNumber == 1 ? Rules.GameState : OneRules.GameState;
    public bool Production => GM.GameTypeNumber == 0 ? NineRules.ProductionFlg : GM.GameTypeNumber == 1 ? Rules.ProductionFlg : OneRules.ProductionFlg;

    /// <summary>Every ball stopped, the shooter may shoot and no banner is playing.</summary>
    public bool Ready => GM.ShotFlg && State == 1 && !Production && Balls[0].activeSelf;

    /// <summary>Runs frames until the condition has held for half a second (a banner or a search in between restarts the wait).</summary>
    public void WaitUntil(Func<bool> condition, float timeout = 30f)
    {
        int held = 0;
        for (float t = 0; held < 30; t += 1f / 60f)
        {
            if (t > timeout) throw new TimeoutException("the match did not reach the expected state");
            held = condition() ? held + 1 : 0;
            if (held < 30) PlayerLoop.RunFrame();
        }
    }

    /// <summary>Fires the cue ball as a shot does: BallShot's velocity and spin, then RealLaunchTiming hands it to GameMaster.</summary>
    public void Shoot(Vector2 dir, float power = 100f)
    {
        Shot.ShotInitialVelocity(dir.normalized, power);
        Shot.AxisRotation(power);
        Touch.RealLaunchTiming = true;
        PlayerLoop.RunFrame();
    }

    /// <summary>The contact messages the physics engine sends both balls.</summary>
    public void Collide(GameObject a, GameObject b)
    {
        a.SendMessage("OnCollisionEnter", new Collision(b));
        b.SendMessage("OnCollisionEnter", new Collision(a));
    }

    public void Cushion(GameObject ball) => ball.SendMessage("OnCollisionEnter", new Collision(Wall));

    /// <summary>The ball enters a pocket's trigger and falls below the table.</summary>
    public void Pocket(GameObject ball)
    {
        ball.SendMessage("OnTriggerEnter", Hole.GetComponent<Collider>());
        ball.transform.position = new Vector3(ball.transform.position.x, -200, ball.transform.position.z);
    }

    /// <summary>All balls come to rest; runs until the rules have judged the shot and play can go on (or the match ends).</summary>
    public void Settle(Func<bool> until = null)
    {
        foreach (GameObject b in Balls) b.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerLoop.RunSeconds(0.5f);
        WaitUntil(until ?? (() => Ready || State == 3 || (State == 0 && !Production)));
    }

    /// <summary>Sets an inspector field the script keeps private ([SerializeField]).</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    public static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    /// <summary>Gives every still-empty inspector reference of a script a blank object, as a scene's
    /// unused references would hold some object, and strings as a scene saves them.</summary>
    static void Fill(Component c)
    {
        if (c.GetType().Assembly != typeof(GameMaster).Assembly) return;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
            Type t = f.FieldType;
            if (t == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");   // Unity saves a string as empty, never null
            else if (t.IsArray && Blankable(t.GetElementType()))
            {
                var array = (Array)f.GetValue(c);
                if (array == null) f.SetValue(c, array = Array.CreateInstance(t.GetElementType(), 1));
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null || array.GetValue(i).Equals(null)) array.SetValue(Blank(t.GetElementType(), f.Name + i), i);
            }
            else if (Blankable(t))
            {
                object v = f.GetValue(c);
                if (v == null || v.Equals(null)) f.SetValue(c, Blank(t, f.Name));
            }
        }
    }

    /// <summary>Objects, engine and tk2d components and assets; the game's own scripts are wired by hand, since some
    /// are left empty on purpose (a match has no ChallengeMaster).</summary>
    static bool Blankable(Type t) => typeof(GameObject) == t || typeof(Material) == t || typeof(PhysicMaterial) == t || typeof(AudioClip) == t ||
        typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(GameMaster).Assembly;

    static object Blank(Type t, string name)
    {
        if (t == typeof(Material)) return new Material { name = name };
        if (t == typeof(PhysicMaterial)) return new PhysicMaterial(name);
        if (t == typeof(AudioClip)) return AudioClip.Create(name, 0.5f);
        GameObject go = new GameObject(name);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        return go.AddComponent(t);
    }
}

/// <summary>Test stand-in for the physics engine's trigger messages: each physics step a placement probe
/// (a sphere) gets OnTriggerStay for every ball it overlaps and OnTriggerExit when a ball leaves it.</summary>
public class TriggerContacts : MonoBehaviour
{
    public GameObject[] Balls, Probes;
    readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    void FixedUpdate()
    {
        foreach (GameObject probe in Probes)
            foreach (GameObject ball in Balls)
            {
                bool now = probe.activeInHierarchy && ball.activeInHierarchy &&
                    Vector3.Distance(probe.transform.position, ball.transform.position) < 50f;
                if (now) { touching.Add((probe, ball)); probe.SendMessage("OnTriggerStay", ball.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver); }
                else if (touching.Remove((probe, ball)) && probe.activeInHierarchy)
                    probe.SendMessage("OnTriggerExit", ball.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
            }
    }
}
