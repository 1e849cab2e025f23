// Stand-in for the Unity engine: the frame loop. Keeps the live objects and scripts, calls the MonoBehaviour
// messages in Unity's order (Awake/OnEnable on add when active, Start before the first Update, Update,
// coroutines, clip events, LateUpdate, end-of-frame coroutines, destruction at the end of the frame, then a pending scene load),
// and advances simulated time by a fixed step each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const int DontDestroyScene = -1;
        internal static int ActiveSceneHandle = 1;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string name, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();

        /// <summary>
        /// Simulated seconds per frame, 1/30 by default; each frame moves the clocks by this fixed
        /// amount, while Unity measures frame time from the real clock.
        /// </summary>
        internal static float step = 1f / 30f;
        internal static double time, unscaledTime;
        internal static int frameCount;
        internal static float deltaTime = 1f / 30f, timeScale = 1f;
        internal static Action pendingSceneLoad;

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed).ToArray();
        internal static IEnumerable<GameObject> Roots() => LiveObjects().Where(o => o.transform.parent == null);

        internal static void Reset()
        {
            foreach (var go in Roots()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); ClipPlayer.running.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingSceneLoad = null; time = unscaledTime = 0; frameCount = 0; timeScale = 1f;
        }

        // ---- messages on add / activation ----
        internal static void ComponentAdded(Component c)
        {
            if ((c is Animator || c is Animation) && !c.go.isPrefabAsset) ClipPlayer.running.Add((Behaviour)c);
            if (!(c is MonoBehaviour mb) || c.go.isPrefabAsset) return;
            behaviours.Add(mb);
            if (!c.go.building && c.go.activeInHierarchy) Wake(mb);
        }

        /// <summary>Awake (once) and OnEnable (when enabled) for a script whose object is active.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake", null, false); }
            if (mb.enabled && !mb.enableCalled && mb.go != null && mb.go.activeInHierarchy && !mb.destroyed)
            {
                mb.enableCalled = true; Messages.Call(mb, "OnEnable", null, false);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Messages.Call(mb, "OnDisable", null, false);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go.isPrefabAsset || mb.go.building || !mb.go.activeInHierarchy) return;
            if (mb.enabled) Wake(mb); else Sleep(mb);
        }

        /// <summary>Calls OnEnable/OnDisable (and first Awake) down the tree after its activeInHierarchy changed.</summary>
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (go.isPrefabAsset || go.building) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (var d in go.Descendants(true).ToArray())
            {
                if (now && !d.activeInHierarchy) continue;
                foreach (var mb in d.components.OfType<MonoBehaviour>().ToArray())
                    if (now) Wake(mb);
                    else { Sleep(mb); StopCoroutines(c => c.owner == mb); }
            }
        }

        /// <summary>Ends building of a tree made from a file or by Instantiate: Awake/OnEnable for each active script, in tree order.</summary>
        internal static void FinishBuild(IEnumerable<GameObject> built)
        {
            var list = built.ToList();
            foreach (var go in list) go.building = false;
            foreach (var go in list)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, double delay) => destroyQueue.Add((obj, time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.go.isPrefabAsset && mb.go.activeInHierarchy) Sleep(mb);
                StopCoroutines(x => x.owner == mb);
                CancelInvokes(mb, null);
                if (mb.awoken) Messages.Call(mb, "OnDestroy", null, false);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.go?.components.Remove(c);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToArray()) { c.done = c.stopped = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine co)
        {
            co.waitFrame = -1; co.waitUntil = co.waitUntilReal = -1; co.waitCoroutine = null; co.waitWWW = null; co.endOfFrame = false;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.waitUntil = time + w.seconds - 1e-6; return;
                    case WaitForSecondsRealtime w: co.waitUntilReal = unscaledTime + w.seconds - 1e-6; return;
                    case WaitForEndOfFrame _: co.endOfFrame = true; return;
                    case Coroutine c: if (c.done) continue; co.waitCoroutine = c; return;
                    case WWW w: if (w.isDone) continue; co.waitWWW = w; return;
                    case IEnumerator e: co.stack.Push(e); continue;
                    default: co.waitFrame = frameCount; return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true; coroutines.Remove(co);
            foreach (var w in coroutines.Where(w => w.waitCoroutine == co).ToArray()) Step(w);   // as in Unity, one waiting on it resumes now
        }

        static bool Ready(Coroutine co)
        {
            if (co.done || co.endOfFrame) return false;
            if (co.waitCoroutine != null) return false;   // Finish resumes it when the awaited one ends; one waiting on a stopped coroutine never resumes
            if (co.waitWWW != null) return co.waitWWW.isDone;
            if (co.waitUntil >= 0) return time >= co.waitUntil;
            if (co.waitUntilReal >= 0) return unscaledTime >= co.waitUntilReal;
            return frameCount > co.waitFrame;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float delay) => invokes.Add((owner, name, time + delay - 1e-6));
        internal static void CancelInvokes(MonoBehaviour owner, string name) => invokes.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));

        // ---- the frame ----
        internal static void RunFrame()
        {
            WWW.WaitPending();
            frameCount++;
            // deltaTime is the fixed step times timeScale, so at the default step and timeScale
            // 0.5 it is 1/60 s on every frame, whereas in Unity it follows the real duration of
            // the previous frame.
            deltaTime = step * timeScale;
            time += deltaTime;
            // Unscaled time also grows by the bare step, ignoring timeScale, so it stays simulated
            // instead of tracking real time as it does in Unity.
            unscaledTime += step;

            foreach (var mb in behaviours.ToArray())
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Messages.Call(mb, "Start", null, false) is IEnumerator e) StartCoroutine(mb, e, null);
                }
            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "Update", null, false);

            foreach (var inv in invokes.Where(i => time >= i.at).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Messages.Call(inv.owner, inv.name, null, true);
            }

            // coroutines: resume those whose wait is over (coroutines they start wait for the next round)
            foreach (var co in coroutines.ToArray()) if (Ready(co)) Step(co);

            ClipPlayer.Tick(deltaTime);   // clip events: Unity's animation update, before LateUpdate

            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "LateUpdate", null, false);

            foreach (var co in coroutines.ToArray()) if (co.endOfFrame && !co.done) Step(co);

            foreach (var d in destroyQueue.Where(d => time >= d.at - 1e-6).ToArray()) { destroyQueue.Remove(d); DestroyNow(d.obj); }

            var load = pendingSceneLoad; pendingSceneLoad = null;
            load?.Invoke();
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, message, arg, false);
        }
    }

    /// <summary>Finds and calls script methods by name (any visibility, declared anywhere up the class chain).</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(Flags).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition));
            return cache[(type, name)] = list.ToArray();
        }

        static MethodInfo Pick(MonoBehaviour target, string name, object arg)
        {
            var ms = Find(target.GetType(), name);
            var none = ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            var one = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
            return arg == null ? none ?? one : one ?? none;
        }

        /// <summary>Calls the method; exceptions are logged as Unity does. Returns the method's result.</summary>
        internal static object Call(MonoBehaviour target, string name, object arg, bool logMissing)
        {
            var m = Pick(target, name, arg);
            if (m == null) { if (logMissing) Debug.LogError($"{target.GetType().Name}.{name} not found"); return null; }
            return Invoke(target, m, arg);
        }

        internal static bool TrySend(MonoBehaviour target, string name, object arg)
        {
            var m = Pick(target, name, arg);
            if (m == null) return false;
            Invoke(target, m, arg);
            return true;
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
    }
}
