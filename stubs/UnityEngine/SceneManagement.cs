// Stand-in for the Unity engine: UnityEngine.SceneManagement. A scene is built from its placeholder file
// <Assets>/Scenes/<name>.txt; loading one destroys the objects of the old scene except DontDestroyOnLoad ones.
using System;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex => Host.SceneOrder.IndexOf(name);
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { handle = 1, name = "" };
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var file = Path.Combine(Host.AssetsRoot, "Scenes", sceneName + ".txt");
            if (!File.Exists(file))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings ({file} missing)");
                return;
            }
            // As in Unity the scene is loaded at the end of the (next) frame, not during the caller.
            Engine.pendingSceneLoad = () => Load(sceneName, file, mode);
        }

        /// <summary>The host's first load: at once.</summary>
        internal static void LoadNow(string sceneName)
        {
            LoadScene(sceneName);
            var load = Engine.pendingSceneLoad; Engine.pendingSceneLoad = null;
            load?.Invoke();
        }

        static void Load(string sceneName, string file, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var go in Engine.Roots().Where(g => g.sceneHandle != Engine.DontDestroyScene).ToArray()) Engine.DestroyNow(go);
            active = new Scene { handle = active.handle + 1, name = sceneName };
            Engine.ActiveSceneHandle = active.handle;
            var made = Placeholders.Build(file, false);
            Engine.FinishBuild(made);
            sceneLoaded?.Invoke(active, mode);
        }

        internal static void ResetForHost() { active = new Scene { handle = 1, name = "" }; Engine.ActiveSceneHandle = 1; sceneLoaded = null; }
    }
}
