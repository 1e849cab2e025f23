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

    /// <summary>Holds its parameters; the "current state" is the last trigger set (no state machine runs).</summary>
    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly HashSet<string> triggers = new HashSet<string>();
        internal string state = "";
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetTrigger(string name) { triggers.Add(name); state = name; }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Rebind() { triggers.Clear(); bools.Clear(); state = ""; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public sealed class Animation : Behaviour
    {
        internal string playing;
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing == name) playing = null; }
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
