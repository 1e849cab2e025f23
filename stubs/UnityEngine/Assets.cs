// Stand-in for the Unity engine: assets. Art (sprites, textures, clips, fonts, materials) is a blank named object;
// TextAsset holds a file's bytes; Resources reads <Assets>/Resources (a prefab is its plain-text placeholder file,
// see Placeholders.cs); AssetBundle is a zip archive of named assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject { }

    public class Texture : Object
    {
        /// <summary>
        /// Every texture is 100 by 100 here unless set; in Unity the size comes from the image.
        /// </summary>
        internal int w = 100, h = 100;
        public int width { get => w; set => w = value; }
        public int height { get => h; set => h = value; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D() { }
        /// <summary>Blank texture: every pixel is opaque white.</summary>
        public Color GetPixel(int x, int y) => Color.white;
    }

    public sealed class Sprite : Object
    {
        internal Texture2D tex = new Texture2D();
        internal Rect r = new Rect(0, 0, 100, 100);
        internal Vector4 b;
        public Rect rect => r;
        public Rect textureRect => r;
        public Texture2D texture => tex;
        public Vector4 border => b;
        /// <summary>
        /// The pivot argument is ignored here, while Unity stores it as the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { tex = texture ?? new Texture2D(), r = rect, name = texture?.name ?? "" };
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; in Unity, length is the clip's real duration.
        /// </summary>
        internal float len = 1f;
        public float length => len;
        public bool UnloadAudioData() => true;
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public sealed class Font : Object
    {
        /// <summary>
        /// Only Arial is listed here, whatever the system has; Unity returns the fonts installed on
        /// the OS.
        /// </summary>
        public static string[] GetOSInstalledFontNames() => new[] { "Arial" };
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font { name = fontname };
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) => new Font { name = fontnames.FirstOrDefault() ?? "" };
    }

    public sealed class Material : Object { }
    public sealed class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>
        /// Always empty here, so an AnimatorOverrideController built from it starts with no
        /// overrides; Unity lists the clips that the controller uses.
        /// </summary>
        public virtual AnimationClip[] animationClips => new AnimationClip[0];
    }

    public sealed class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly List<KeyValuePair<AnimationClip, AnimationClip>> overrides = new List<KeyValuePair<AnimationClip, AnimationClip>>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
            if (controller != null) foreach (var c in controller.animationClips) overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(c, null));
        }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public override AnimationClip[] animationClips => overrides.Select(o => o.Value ?? o.Key).ToArray();
        public int overridesCount => overrides.Count;
        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> list) { list.Clear(); list.AddRange(overrides); }
        /// <summary>
        /// The whole list is replaced here, so overridesCount becomes the list's length; Unity only
        /// sets the overrides whose original clip the controller has.
        /// </summary>
        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> list) { overrides.Clear(); overrides.AddRange(list); }
    }

    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
        public byte[] bytes => data;
        public string text => WWW.DecodeText(data);
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static string Root => Path.Combine(Host.AssetsRoot, "Resources");

        internal static void Forget() => prefabs.Clear();

        /// <summary>The prefab asset built from &lt;path&gt;.prefab (a placeholder file), or null.</summary>
        internal static GameObject LoadPrefab(string path, string file)
        {
            if (prefabs.TryGetValue(file, out var go) && go != null) return go;
            if (!File.Exists(file)) return null;
            var made = Placeholders.Build(file, true);
            if (made.Count == 0) return null;
            foreach (var m in made) m.building = false;
            return prefabs[file] = made[0];
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            var file = Path.Combine(Root, path);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var go = LoadPrefab(path, file + ".prefab");
                if (go != null) return type == typeof(GameObject) || type == typeof(Object) ? (Object)go : go.GetComponent(type);
                // Unity returns null without logging when nothing is found; here a warning is
                // logged first.
                if (type != typeof(Object)) { Debug.LogWarning($"Resources.Load: no prefab placeholder {file}.prefab"); return null; }
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var dir = Path.GetDirectoryName(file);
                var match = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
                if (match != null) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(match));
                return null;
            }
            return Placeholders.Blank(type, Path.GetFileName(path));
        }

        /// <summary>Every file in the folder as a blank asset of that type (TextAssets hold their bytes).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => typeof(T) == typeof(TextAsset) ? (T)(Object)new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f))
                    : (T)Placeholders.Blank(typeof(T), Path.GetFileNameWithoutExtension(f)))
                .Where(x => x != null).ToArray();
        }
    }

    /// <summary>An asset bundle: a zip archive whose entries are the named assets.</summary>
    public sealed class AssetBundle : Object
    {
        internal readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        bool unloaded;

        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            try
            {
                var ab = new AssetBundle { name = name };
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (var e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (var s = e.Open()) using (var ms = new MemoryStream()) { s.CopyTo(ms); ab.entries[e.FullName] = ms.ToArray(); }
                    }
                return ab;
            }
            catch (InvalidDataException) { return null; }
        }

        KeyValuePair<string, byte[]>? Entry(string name)
        {
            if (unloaded) return null;
            foreach (var kv in entries)
            {
                var n = kv.Key; var file = Path.GetFileName(n);
                if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(file, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) return kv;
            }
            return null;
        }

        static Object Make(Type type, string name, byte[] bytes)
        {
            if (type == typeof(TextAsset) || type == typeof(Object) && !name.EndsWith(".prefab")) return new TextAsset(Path.GetFileNameWithoutExtension(name), bytes);
            if (type == typeof(GameObject))
            {
                var tmp = Path.Combine(Path.GetTempPath(), "bundle-prefab-" + Guid.NewGuid().ToString("N") + ".prefab");
                File.WriteAllBytes(tmp, bytes);
                try { var made = Placeholders.Build(tmp, true); foreach (var m in made) m.building = false; return made.FirstOrDefault(); }
                finally { File.Delete(tmp); }
            }
            return Placeholders.Blank(type, Path.GetFileNameWithoutExtension(name));
        }

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            var e = Entry(name);
            return e == null ? null : Make(type, e.Value.Key, e.Value.Value);
        }
        public T[] LoadAllAssets<T>() where T : Object
            => unloaded ? new T[0] : entries.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => Make(typeof(T), kv.Key, kv.Value)).OfType<T>().ToArray();
        /// <summary>
        /// The argument is ignored and loaded objects stay; Unity destroys them when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => unloaded = true;
    }
}
