// Stand-in for the Unity engine: UnityEngine.Object, Component, Behaviour, GameObject (the object hierarchy,
// components, activation, destruction, Find, SendMessage and Instantiate as a deep copy of the object tree).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value ?? ""; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.QueueDestroy(obj, 0); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.SetScene(Engine.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() => go != null ? go.GetComponent<T>() : default;
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && go != null) Engine.EnabledChanged(mb);
            }
        }
        internal void SetEnabledSilently(bool v) => _enabled = v;
        internal bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;
        internal bool activeSelfField = true;
        /// <summary>Made from a scene/prefab placeholder file (or for one of its fields): missing children and components are made on demand.</summary>
        internal bool placeholder;
        internal int placeholderDepth;
        /// <summary>A prefab asset (not in any scene, gets no messages) or an object being built (messages wait).</summary>
        internal bool isPrefabAsset, building;
        internal int sceneHandle;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, bool prefabAsset)
        {
            this.name = name;
            isPrefabAsset = prefabAsset;
            // Every object gets a RectTransform here. In Unity a new GameObject has a plain
            // Transform, and only UI objects carry a RectTransform.
            _transform = new RectTransform { go = this };
            components.Add(_transform);
            if (!prefabAsset) { sceneHandle = Engine.ActiveSceneHandle; Engine.Register(this); }
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && !isPrefabAsset && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool before = activeInHierarchy;
            activeSelfField = value;
            Engine.ActivationChanged(this, before);
        }

        internal void SetScene(int handle)
        {
            sceneHandle = handle;
            foreach (Transform c in _transform.children) c.gameObject.SetScene(handle);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return _transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && t != componentType && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (placeholder && !building) Placeholders.FillFields(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            if (placeholder && Placeholders.CanMake(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return default;
        }
        internal Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            if (placeholder && Placeholders.CanMake(type)) return AddComponent(type);
            return null;
        }
        public T GetComponentInChildren<T>()
        {
            foreach (var c in components) if (c is T own) return own;   // the object itself is searched even when inactive
            foreach (var go in Descendants(false))
                foreach (var c in go.components) if (c is T t) return t;
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var go in Descendants(includeInactive))
                foreach (var c in go.components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>This object and its descendants, depth first (inactive branches only when asked).</summary>
        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isPrefabAsset) yield break;
            if (!includeInactive && isPrefabAsset && !activeSelfField) yield break;
            yield return this;
            foreach (var child in _transform.children.ToArray())
                foreach (var d in child.gameObject.Descendants(includeInactive)) yield return d;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                if (ok && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && Messages.TrySend(mb, methodName, value)) received = true;
            if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }
}
