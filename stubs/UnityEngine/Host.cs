// Stand-in for the Unity engine: the host's side (no Unity API). The Player and the tests set the paths and the
// frame step, load the first scene, run frames, find objects, drive the UI and the mouse, and read the "screen".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static string assets = Path.Combine(AppContext.BaseDirectory, "Assets");
        static string persistent, streaming;

        /// <summary>The game's Assets folder (holds Scenes/, Resources/, StreamingAssets/).</summary>
        public static string AssetsRoot { get => assets; set => assets = Path.GetFullPath(value); }
        /// <summary>Application.persistentDataPath (made when set). Default: a "persistent" folder beside the program.</summary>
        public static string PersistentDataPath
        {
            get => persistent ?? (PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent"));
            set { persistent = Path.GetFullPath(value); Directory.CreateDirectory(persistent); PlayerPrefs.Forget(); }
        }
        /// <summary>Application.streamingAssetsPath. Default: &lt;AssetsRoot&gt;/StreamingAssets.</summary>
        public static string StreamingAssetsPath { get => streaming ?? Path.Combine(AssetsRoot, "StreamingAssets"); set => streaming = Path.GetFullPath(value); }
        /// <summary>Scene names in build order (Scene.buildIndex = position here).</summary>
        public static List<string> SceneOrder { get; set; } = new List<string>();
        /// <summary>Simulated seconds per frame (Time.deltaTime at timeScale 1).</summary>
        public static float FrameStep { get => Engine.step; set => Engine.step = value; }
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string Version { get; set; } = "1.0.0";
        public static int ScreenWidth { get; set; } = 720;
        public static int ScreenHeight { get; set; } = 1280;
        /// <summary>Print Debug.Log lines to stdout.</summary>
        public static bool EchoLog { get; set; } = true;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static float Time => (float)Engine.time;

        internal static void OnLog(LogType type, string text)
        {
            var line = type == LogType.Log ? text : $"[{type}] {text}";
            lock (Log) Log.Add(line);
            if (type == LogType.Error || type == LogType.Exception) lock (Errors) Errors.Add(text);
            if (EchoLog) Console.WriteLine(line);
        }

        /// <summary>Forgets every object, script, coroutine, prefab and logged line (for the next test or run).</summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManager.ResetForHost();
            Resources.Forget();
            PlayerPrefs.Forget();
            Log.Clear(); Errors.Clear(); OpenedUrls.Clear();
            QuitRequested = false;
            Input.mousePosition = Vector3.zero;
            Array.Clear(Input.held, 0, 3); Input.EndFrame();
        }

        public static void LoadFirstScene(string name) => SceneManager.LoadNow(name);

        /// <summary>When set, frames wait so that simulated time runs no faster than real time
        /// (for code that waits on real-time work, e.g. HTTP answers, while counting simulated seconds).</summary>
        public static bool PaceToRealTime { get; set; }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static double paceStart = -1, paceSim;

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.RunFrame(); Input.EndFrame();
                if (!PaceToRealTime) { paceStart = -1; continue; }
                if (paceStart < 0) { paceStart = clock.Elapsed.TotalSeconds; paceSim = 0; }
                paceSim += Engine.step;
                var ahead = paceSim - (clock.Elapsed.TotalSeconds - paceStart);
                if (ahead > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
        }

        /// <summary>Runs frames until the condition holds (checked after each frame); false if it never did within maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; RunFrames(1); }
            return condition();
        }

        public static void Pause(bool paused) => Engine.Broadcast("OnApplicationPause", paused);

        // ---- finding ----
        public static string ActiveScene => SceneManager.GetActiveScene().name;
        public static IEnumerable<GameObject> ActiveObjects => Engine.LiveObjects().Where(g => g.activeInHierarchy);

        /// <summary>An active object by path ("A/B/C", matching the end of the full path) or by name; the last made wins among equals.
        /// "A/B[n]": the n-th (from 1) of the active objects with that path, in the order the screen lists them.</summary>
        public static GameObject Find(string nameOrPath)
        {
            int open = nameOrPath.LastIndexOf('['), n = 0;
            if (open > 0 && nameOrPath.EndsWith("]") && int.TryParse(nameOrPath.Substring(open + 1, nameOrPath.Length - open - 2), out n)) nameOrPath = nameOrPath.Substring(0, open);
            var parts = nameOrPath.Trim('/').Split('/');
            bool Matches(GameObject g)
            {
                var t = g.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != parts[i]) return false;
                return true;
            }
            return n > 0 ? Engine.Roots().SelectMany(r => r.Descendants(false)).Where(Matches).ElementAtOrDefault(n - 1) : ActiveObjects.Reverse().FirstOrDefault(Matches);
        }

        static T Get<T>(string nameOrPath) where T : Component
        {
            var go = Find(nameOrPath) ?? throw new InvalidOperationException($"No active object '{nameOrPath}'");
            return go.components.OfType<T>().FirstOrDefault() ?? throw new InvalidOperationException($"'{nameOrPath}' has no {typeof(T).Name}");
        }

        // ---- driving the UI ----
        /// <summary>Clicks a Button (when active and interactable), as a tap would.</summary>
        public static void Click(string nameOrPath)
        {
            var b = Get<Button>(nameOrPath);
            if (!b.isActiveAndEnabled || !b.interactable) throw new InvalidOperationException($"Button '{nameOrPath}' is not interactable");
            if (!b.onClick.HasListeners) Debug.LogWarning($"Button '{nameOrPath}' has no listener (none added by code, no '->' in its placeholder line)");
            b.onClick.Invoke();
        }
        public static void Type(string nameOrPath, string text)
        {
            var f = Get<InputField>(nameOrPath);
            f.text = text;
            f.onEndEdit.Invoke(f.text);
        }
        public static void SetToggle(string nameOrPath, bool isOn) => Get<Toggle>(nameOrPath).isOn = isOn;
        public static void SetSlider(string nameOrPath, float value) => Get<Slider>(nameOrPath).value = value;

        /// <summary>Drags a scroll view: OnBeginDrag / OnEndDrag on the object's drag handlers.</summary>
        public static void DragUI(string nameOrPath, Vector2 delta)
        {
            var go = Find(nameOrPath) ?? throw new InvalidOperationException($"No active object '{nameOrPath}'");
            var data = new PointerEventData { delta = delta, position = delta };
            foreach (var h in go.components.OfType<IBeginDragHandler>().ToArray()) h.OnBeginDrag(data);
            foreach (var h in go.components.OfType<IEndDragHandler>().ToArray()) h.OnEndDrag(data);
        }

        // ---- mouse ----
        /// <summary>A world point (e.g. a board cell) in screen pixels through Camera.main.</summary>
        public static Vector2 WorldToScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

        /// <summary>Presses the left button at a screen point for one frame (GetMouseButtonDown), and keeps it held.</summary>
        public static void MouseDown(Vector2 screen)
        {
            Input.mousePosition = screen; Input.held[0] = true; Input.down[0] = true;
            RunFrames(1);
        }
        /// <summary>Moves the held mouse to a screen point over a number of frames.</summary>
        public static void MouseMove(Vector2 screen, int frames = 1)
        {
            Vector2 from = Input.mousePosition;
            for (int i = 1; i <= Math.Max(1, frames); i++) { Input.mousePosition = Vector2.Lerp(from, screen, i / (float)Math.Max(1, frames)); RunFrames(1); }
        }
        public static void MouseUp()
        {
            Input.held[0] = false; Input.up[0] = true;
            RunFrames(1);
        }
        /// <summary>Press at one screen point, move to another, release.</summary>
        public static void Drag(Vector2 from, Vector2 to, int frames = 3) { MouseDown(from); MouseMove(to, frames); MouseUp(); }

        // ---- the screen ----
        /// <summary>The active scene, then each active object (indented by depth) with its Text, Image sprite, InputField, Toggle, Slider and Button state.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"scene {ActiveScene} (frame {Engine.frameCount}, t={Engine.time:F2}s)");
            foreach (var root in Engine.Roots().Where(g => g.activeInHierarchy)) Dump(root, 0, sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder sb)
        {
            var notes = new List<string>();
            foreach (var c in go.components)
                switch (c)
                {
                    case Text t when t.enabled && t.text.Length > 0: notes.Add($"\"{t.text.Replace("\n", "\\n")}\""); break;
                    case Image i when i.sprite != null && i.sprite.name != nameof(Image.sprite): notes.Add("sprite " + i.sprite.name); break;   // one the game chose, not the blank
                    case SpriteRenderer r when r.enabled && r.sprite != null && r.sprite.name != nameof(SpriteRenderer.sprite): notes.Add("sprite " + r.sprite.name); break;   // the board's blocks
                    case InputField f: notes.Add($"input \"{f.text}\""); break;
                    case Toggle t: notes.Add(t.isOn ? "[x]" : "[ ]"); break;
                    case Slider s: notes.Add($"slider {s.value:0.##}"); break;
                    case Button b: notes.Add(b.interactable && b.enabled ? "button" : "button (off)"); break;
                }
            sb.Append(' ', depth * 2).Append(go.name);
            if (notes.Count > 0) sb.Append("  ").Append(string.Join(" ", notes));
            sb.AppendLine();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Dump(child.gameObject, depth + 1, sb);
        }
    }
}
