// Stand-in for the Unity engine: built-in components (Camera, Canvas, renderers, Animator, Animation, AudioSource,
// ParticleSystem, 2D physics types). No rendering, sound or physics: they hold their state; audio plays on simulated time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera among the active objects; a scene without one gets a "Main Camera" made for it.</summary>
        public static Camera main
        {
            get
            {
                var cam = FindObjectOfType<Camera>();
                if (cam == null) cam = new GameObject("Main Camera").AddComponent<Camera>();
                return cam;
            }
        }
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        /// <summary>Orthographic camera: screen pixels around the screen centre map to world units around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
        }
        internal Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public string sortingLayerName = "Default";
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds its parameters; the "current state" is the last trigger set (no state machine runs). A trigger plays the
    /// clip of that name: its clip events (from the placeholder line) run over simulated time at the Animator's speed.</summary>
    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly HashSet<string> triggers = new HashSet<string>();
        internal string state = "";
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        internal ClipPlayer clips = new ClipPlayer();
        public void SetTrigger(string name) { triggers.Add(name); state = name; clips.Play(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Rebind() { triggers.Clear(); bools.Clear(); state = ""; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public sealed class Animation : Behaviour
    {
        internal string playing;
        internal ClipPlayer clips = new ClipPlayer();
        public bool Play(string animation) { playing = animation; clips.Play(animation); return true; }
        public void Stop() { playing = null; clips.Play(null); }
        public void Stop(string name) { if (playing == name) Stop(); }
    }

    /// <summary>A clip event: at <see cref="time"/> seconds into the clip, SendMessage(method) to the object; or, for
    /// "Child/Path.member=value", the clip sets that member of the child's first component that has it.</summary>
    [Serializable]
    internal sealed class ClipEvent { public string clip, method; public float time; }

    /// <summary>The clip events of an Animator or Animation and the clip playing ("Entry": the one that plays when the object first runs).</summary>
    [Serializable]
    internal sealed class ClipPlayer
    {
        public List<ClipEvent> events = new List<ClipEvent>();
        public string clip;
        public float at;
        public bool entered;
        internal static readonly List<Behaviour> running = new List<Behaviour>();

        internal void Play(string name) { clip = name; at = 0; entered = true; }

        /// <summary>Each frame: the events of the playing clip whose time falls in this step, in time order.</summary>
        internal static void Tick(float deltaTime)
        {
            running.RemoveAll(b => b.destroyed);
            foreach (var b in running.ToArray())
            {
                var p = b is Animator a ? a.clips : ((Animation)b).clips;
                if (!b.isActiveAndEnabled) continue;
                if (!p.entered) p.Play("Entry");
                var clip = p.clip; var from = p.at;
                p.at += deltaTime * (b is Animator an ? an.speed : 1f);
                foreach (var e in p.events.Where(e => e.clip == clip && e.time >= from && e.time < p.at).OrderBy(e => e.time).ToArray())
                {
                    if (p.clip != clip || !b.isActiveAndEnabled) break;   // an event started another clip or turned the object off
                    int eq = e.method.IndexOf('='), dot = eq < 0 ? -1 : e.method.LastIndexOf('.', eq);
                    if (eq < 0) { b.gameObject.SendMessage(e.method); continue; }
                    var name = e.method.Substring(dot + 1, eq - dot - 1);
                    var c = (dot < 0 ? b.transform : b.transform.Find(e.method.Substring(0, dot)))?.gameObject.components.FirstOrDefault(x => x.GetType().GetField(name) != null);
                    if (c == null) { Debug.LogError($"Clip '{clip}' of '{b.name}': nothing has {e.method.Substring(0, eq)}"); continue; }
                    var f = c.GetType().GetField(name);
                    f.SetValue(c, Convert.ChangeType(e.method.Substring(eq + 1), f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }
    }

    /// <summary>Plays nothing; a clip "plays" for its length in simulated time (or until stopped when looping).</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        internal bool playing, paused;
        internal double startedAt;
        public float time { get => playing ? (float)(Engine.time - startedAt) : 0f; set => startedAt = Engine.time - value; }
        public bool isPlaying => playing && !paused && (loop || clip == null || Engine.time - startedAt < clip.length);
        public void Play() { playing = true; paused = false; startedAt = Engine.time; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
    }

    public sealed class ParticleSystem : Component
    {
        public struct MainModule { public float duration => 1f; }
        public MainModule main => new MainModule();
    }

    public sealed class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class Collider2D : Behaviour { }
}
