using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The engine rules the scripts rest on, as the stand-in keeps them.</summary>
public class EngineTests : Host
{
    public class Probe : MonoBehaviour
    {
        public static readonly List<string> Log = new List<string>();
        public GameObject Child;
        public int Value;
        void Awake() => Log.Add(name + ".Awake");
        void OnEnable() => Log.Add(name + ".OnEnable");
        void Start() => Log.Add(name + ".Start");
        void Update() { if (Value >= 0) Log.Add(name + ".Update"); }
        void Hidden(int v) => Log.Add(name + ".Hidden" + v);
        IEnumerator Waits(float seconds)
        {
            Log.Add(name + ".before");
            yield return 0;
            Log.Add(name + ".frame " + Time.frameCount);
            yield return new WaitForSeconds(seconds);
            Log.Add(name + ".after " + Time.time.ToString("0.00"));
        }
    }

    public EngineTests() => Probe.Log.Clear();

    [Fact]
    public void LoopWakesStartsBeforeUpdateAndSkipsInactiveOrDisabled()
    {
        var a = new GameObject("a").AddComponent<Probe>();
        var off = new GameObject("off");
        off.SetActive(false);
        off.AddComponent<Probe>();
        Assert.Equal(new[] { "a.Awake", "a.OnEnable" }, Probe.Log);
        PlayerLoop.RunFrame();
        Assert.Equal(new[] { "a.Awake", "a.OnEnable", "a.Start", "a.Update" }, Probe.Log);

        Probe.Log.Clear();
        a.enabled = false;
        off.SetActive(true);
        PlayerLoop.RunFrame();
        Assert.Equal(new[] { "off.Awake", "off.OnEnable", "off.Start", "off.Update" }, Probe.Log);
    }

    [Fact]
    public void CoroutinesByNameWaitFramesAndGameTimeAndMessagesReachPrivateMethods()
    {
        var p = new GameObject("p").AddComponent<Probe>();
        p.Value = -1;
        p.StartCoroutine("Waits", 0.5f);
        Assert.Equal("p.before", Probe.Log[^1]);
        PlayerLoop.RunFrame(0.1f);
        Assert.Equal("p.frame 1", Probe.Log[^1]);
        PlayerLoop.RunSeconds(0.35f, 0.1f);
        Assert.DoesNotContain(Probe.Log, l => l.StartsWith("p.after"));
        PlayerLoop.RunFrame(0.1f);
        Assert.Equal("p.after 0.60", Probe.Log[^1]);   // half a second after the frame it began waiting

        p.gameObject.SendMessage("Hidden", 7);
        Assert.Equal("p.Hidden7", Probe.Log[^1]);
    }

    [Fact]
    public void DestroyedObjectsEqualNullAfterTheFrameAndSingletonsFindTheNextOne()
    {
        var first = new GameObject("first").AddComponent<FadeManager>();
        Assert.Same(first, SingletonMonoBehaviour<FadeManager>.Instance);
        Object.Destroy(first.gameObject);
        Assert.True(first != null);
        PlayerLoop.RunFrame();
        Assert.True(first == null);
        Assert.Null(GameObject.Find("first"));
        var second = new GameObject("second").AddComponent<FadeManager>();
        Assert.Same(second, SingletonMonoBehaviour<FadeManager>.Instance);
    }

    [Fact]
    public void LoadingASceneKeepsOnlyDontDestroyOnLoadObjects()
    {
        var kept = new GameObject("kept");
        Object.DontDestroyOnLoad(kept);
        var child = new GameObject("child");
        child.transform.parent = kept.transform;
        var gone = new GameObject("gone");
        Application.LoadLevel("EightBall");
        Assert.Equal("EightBall", Application.loadedLevelName);
        Assert.True(kept != null && child != null);
        Assert.True(gone == null);
    }

    [Fact]
    public void PlayerPrefsSurviveARestartOnlyWhenSaved()
    {
        PlayerPrefs.SetInt("saved", 3);
        PlayerPrefs.SetFloat("volume", 0.25f);
        PlayerPrefs.SetString("name", "a b\tc");
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("unsaved", 1);
        Restart();
        Assert.Equal(3, PlayerPrefs.GetInt("saved"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("volume"));
        Assert.Equal("a b\tc", PlayerPrefs.GetString("name"));
        Assert.False(PlayerPrefs.HasKey("unsaved"));
        Assert.Equal(5, PlayerPrefs.GetInt("volume", 5));   // another type's key gives the default
    }

    [Fact]
    public void RaycastHitsTheNearestColliderOnTheMaskWithinReach()
    {
        var ball = new GameObject("ball", typeof(SphereCollider));
        ball.transform.position = new Vector3(0, 0, 10);
        ball.GetComponent<SphereCollider>().radius = 1;
        var wall = new GameObject("wall", typeof(BoxCollider));
        wall.transform.position = new Vector3(0, 0, 20);
        wall.transform.localScale = new Vector3(10, 10, 2);
        wall.layer = 8;

        Assert.True(Physics.Raycast(Vector3.zero, Vector3.forward, out RaycastHit hit, 100f));
        Assert.Equal("ball", hit.transform.name);
        Assert.Equal(9f, hit.distance, 3);
        Assert.Equal(-1f, hit.normal.z, 3);
        Assert.True(Physics.Raycast(Vector3.zero, Vector3.forward, out hit, 100f, 1 << 8));
        Assert.Equal("wall", hit.collider.name);
        Assert.Equal(19f, hit.point.z, 3);
        Assert.False(Physics.Raycast(Vector3.zero, Vector3.forward, out hit, 5f));
        ball.SetActive(false);
        Assert.True(Physics.Raycast(new Ray(Vector3.zero, Vector3.forward), out hit, 100f));
        Assert.Equal("wall", hit.collider.name);
    }

    [Fact]
    public void InstantiateCopiesChildrenAndValuesAndPointsInnerReferencesAtTheCopy()
    {
        var root = new GameObject("root");
        var probe = root.AddComponent<Probe>();
        probe.Value = 4;
        probe.Child = new GameObject("inner");
        probe.Child.transform.parent = root.transform;
        var copy = (GameObject)Object.Instantiate(root, new Vector3(1, 2, 3), Quaternion.identity);
        Probe copied = copy.GetComponent<Probe>();
        Assert.Equal("root(Clone)", copy.name);
        Assert.Equal(4, copied.Value);
        Assert.Same(copy.transform.Find("inner").gameObject, copied.Child);
        Assert.Equal(new Vector3(1, 2, 3), copied.Child.transform.position);
    }

    [Fact]
    public void RandomRangeFollowsUnitysRules()
    {
        for (int i = 0; i < 200; i++)
        {
            int r = Random.Range(0, 3);
            Assert.InRange(r, 0, 2);
            Assert.InRange(Random.Range(5, 2), 3, 5);
            Assert.InRange(Random.Range(1f, 2f), 1f, 2f);
        }
        Assert.Equal(4, Random.Range(4, 4));
    }
}
