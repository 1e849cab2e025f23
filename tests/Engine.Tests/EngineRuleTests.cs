// Tests of the Unity engine stand-in's rules that the game's jobs rest on: message order, coroutine waits,
// scene loads keeping DontDestroyOnLoad objects, placeholders from scene files, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Recorder : MonoBehaviour
{
    public static readonly List<string> Calls = new List<string>();
    void Awake() => Calls.Add("Awake");
    void OnEnable() => Calls.Add("OnEnable");
    void Start() => Calls.Add("Start");
    void Update() => Calls.Add("Update");
    void LateUpdate() => Calls.Add("LateUpdate");
    void OnDisable() => Calls.Add("OnDisable");
    void OnDestroy() => Calls.Add("OnDestroy");
}

public class Waiter : MonoBehaviour
{
    public readonly List<string> Steps = new List<string>();
    IEnumerator Inner() { yield return new WaitForSeconds(0.5f); Steps.Add("inner@" + Time.time.ToString("0.0")); }
    public IEnumerator Outer()
    {
        yield return null;
        Steps.Add("frame@" + Time.time.ToString("0.0"));
        yield return Inner();
        yield return new WaitForEndOfFrame();
        Steps.Add("end");
    }
    IEnumerator Forever() { while (true) { Steps.Add("tick"); yield return null; } }
}

public class Keeper : MonoBehaviour
{
    void Awake() => DontDestroyOnLoad(gameObject);
}

public class Panel : MonoBehaviour
{
    public Text Title;
    public GameObject Close;
    [SerializeField] Button ok;
    public Image[] Icons;
    [HideInInspector] public Text Hidden;
    public Keeper Manager;
    public Button Ok => ok;
    public GameObject Chosen;
    public void OnClick_Choose(GameObject obj) => Chosen = obj;
}

public class EngineRuleTests : IDisposable
{
    readonly string assets = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));

    public EngineRuleTests()
    {
        Host.Reset();
        Host.EchoLog = false;
        Host.AssetsRoot = assets;
        Host.PersistentDataPath = Path.Combine(assets, "persistent");
        Host.FrameStep = 0.1f;
        Host.SceneOrder = new List<string> { "A", "B" };
        Directory.CreateDirectory(Path.Combine(assets, "Scenes"));
        Recorder.Calls.Clear();
    }

    public void Dispose() { Host.Reset(); Directory.Delete(assets, true); }

    void Scene(string name, params string[] lines) => File.WriteAllLines(Path.Combine(assets, "Scenes", name + ".txt"), lines);

    [Fact]
    public void Messages_follow_unity_order_and_destroy_waits_for_the_end_of_the_frame()
    {
        var go = new GameObject("r");
        var r = go.AddComponent<Recorder>();
        Assert.Equal(new[] { "Awake", "OnEnable" }, Recorder.Calls);

        Host.RunFrames(1);
        Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, Recorder.Calls);

        Recorder.Calls.Clear();
        go.SetActive(false);
        Host.RunFrames(1);
        go.SetActive(true);
        Object.Destroy(go);
        Assert.True(go != null);
        Host.RunFrames(1);
        Assert.Equal(new[] { "OnDisable", "OnEnable", "Update", "LateUpdate", "OnDisable", "OnDestroy" }, Recorder.Calls);
        Assert.True(go == null && r == null);
    }

    [Fact]
    public void Coroutines_wait_frames_simulated_seconds_nested_routines_and_stop_by_name()
    {
        var w = new GameObject("w").AddComponent<Waiter>();
        w.StartCoroutine(w.Outer());
        w.StartCoroutine("Forever");
        Host.RunFrames(1);
        Assert.Equal(new[] { "tick", "frame@0.1", "tick" }, w.Steps);

        w.StopCoroutine("Forever");
        w.Steps.Clear();
        Host.RunFrames(4);
        Assert.Empty(w.Steps);
        Host.RunFrames(1);
        Assert.Equal(new[] { "inner@0.6", "end" }, w.Steps);
    }

    [Fact]
    public void Scene_load_replaces_scene_objects_but_keeps_dont_destroy_on_load_ones()
    {
        Scene("A", "# first scene", "Managers: Keeper", "Canvas", "Canvas/Title: Recorder");
        Scene("B", "Canvas_B/Button: UnityEngine.UI.Button");
        Host.LoadFirstScene("A");
        var loaded = new List<string>();
        SceneManager.sceneLoaded += (s, m) => loaded.Add(s.name + "#" + s.buildIndex);
        var title = GameObject.Find("Canvas/Title");
        Assert.NotNull(title);

        SceneManager.LoadScene("B");
        Assert.Equal("A", SceneManager.GetActiveScene().name);
        Host.RunFrames(1);

        Assert.Equal("B", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "B#1" }, loaded);
        Assert.NotNull(Object.FindObjectOfType<Keeper>());
        Assert.True(title == null);
        Assert.Contains("OnDestroy", Recorder.Calls);
        Assert.NotNull(GameObject.Find("Button").GetComponent<Button>());
    }

    [Fact]
    public void Scene_scripts_get_placeholders_while_code_made_objects_stay_bare()
    {
        Scene("A", "Main: Keeper", "Popup: Panel", "Popup/Close");
        Host.LoadFirstScene("A");
        var p = Object.FindObjectOfType<Panel>();

        Assert.Equal("Title", p.Title.name);
        Assert.Same(p.transform, p.Title.transform.parent);
        Assert.Same(GameObject.Find("Popup/Close"), p.Close);
        Assert.NotNull(p.Ok);
        Assert.Empty(p.Icons);
        Assert.Null(p.Hidden);
        Assert.Same(Object.FindObjectOfType<Keeper>(), p.Manager);
        Assert.NotNull(p.transform.Find("Deep/Child").GetComponent<Image>());

        var bare = new GameObject("bare").AddComponent<Panel>();
        Assert.Null(bare.Title);
        Assert.Null(bare.transform.Find("Deep"));
        Assert.Null(bare.GetComponent<Image>());
    }

    [Fact]
    public void Instantiate_copies_the_tree_and_points_inner_references_into_the_copy()
    {
        var root = new GameObject("Popup");
        var panel = root.AddComponent<Panel>();
        var title = new GameObject("Title").AddComponent<Text>();
        title.transform.SetParent(root.transform);
        title.text = "hello";
        panel.Title = title;
        var outside = new GameObject("Outside");
        panel.Close = outside;

        var copy = Object.Instantiate(panel);

        Assert.Equal("Popup(Clone)", copy.name);
        Assert.NotSame(title, copy.Title);
        Assert.Same(copy.transform, copy.Title.transform.parent);
        Assert.Equal("hello", copy.Title.text);
        Assert.Same(outside, copy.Close);
    }

    [Fact]
    public void Prefab_button_listeners_from_the_file_call_into_the_instantiated_copy()
    {
        Directory.CreateDirectory(Path.Combine(assets, "Resources", "UI"));
        File.WriteAllLines(Path.Combine(assets, "Resources", "UI", "Popup.prefab"), new[]
        {
            "Popup: Panel",
            "Popup/Choice: UnityEngine.UI.Button -> Popup.OnClick_Choose(Popup/Choice)",
        });

        var copy = Object.Instantiate(Resources.Load<GameObject>("UI/Popup"));
        Host.Click("Choice");

        Assert.Same(copy.transform.Find("Choice").gameObject, copy.GetComponent<Panel>().Chosen);
    }
}
