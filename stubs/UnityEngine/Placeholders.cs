// Stand-in for the Unity engine: what scenes and prefabs would hold. Builds GameObjects from the plain-text
// scene/prefab placeholder files (one GameObject a line: "<path>" or "<path>: Script1, Script2") and gives
// blank placeholders for the references and art that the editor would have filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 3;
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static bool CanMake(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        internal static Transform MakeChild(GameObject parent, string name)
        {
            var go = new GameObject(name, parent.isPrefabAsset) { placeholder = true, placeholderDepth = parent.placeholderDepth + 1, building = parent.building };
            go.transform.SetParent(parent.transform, false);
            return go.transform;
        }

        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var t)) return t;
            LoadAppAssemblies();
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            t = asms.Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null && typeof(Component).IsAssignableFrom(x))
                ?? asms.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                       .Where(x => x.Name == name && typeof(Component).IsAssignableFrom(x)).OrderBy(x => x.Namespace == null ? 0 : 1).FirstOrDefault();
            return typeCache[name] = t;
        }

        static bool appLoaded;
        /// <summary>Loads the program's own assemblies (scripts may live in one not touched yet).</summary>
        static void LoadAppAssemblies()
        {
            if (appLoaded) return;
            appLoaded = true;
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                if (!loaded.Contains(Path.GetFileNameWithoutExtension(dll)))
                    try { Assembly.LoadFrom(dll); } catch (Exception) { }
        }

        /// <summary>Reads a placeholder file into new GameObjects (building: no messages yet). Returns them in file order.</summary>
        internal static List<GameObject> Build(string file, bool prefabAsset)
        {
            var made = new List<GameObject>();
            var byPath = new Dictionary<string, GameObject>();
            var scripts = new List<(GameObject, Type)>();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                var path = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('/');
                GameObject parent = null; string sofar = "";
                foreach (var part in path.Split('/'))
                {
                    sofar = sofar.Length == 0 ? part : sofar + "/" + part;
                    if (!byPath.TryGetValue(sofar, out var go))
                    {
                        go = new GameObject(part, prefabAsset) { placeholder = true, building = true };
                        if (parent != null) go.transform.SetParent(parent.transform, false);
                        byPath[sofar] = go; made.Add(go);
                    }
                    parent = go;
                }
                if (colon < 0) continue;
                foreach (var s in line.Substring(colon + 1).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
                {
                    var type = FindType(s);
                    if (type == null) Debug.LogError($"{Path.GetFileName(file)}: script '{s}' not found");
                    else scripts.Add((parent, type));
                }
            }
            var added = new List<Component>();
            foreach (var (go, type) in scripts) added.Add(go.AddComponent(type));
            foreach (var c in added) FillFields(c, made);
            // the file's objects and the placeholders made for their fields, parents before children
            return made.Where(g => g.transform.parent == null).SelectMany(g => g.Descendants(true)).ToList();
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized && !f.IsDefined(typeof(HideInInspector), true))
                        yield return f;
        }

        /// <summary>Gives each still-null serialized UnityEngine.Object field a blank placeholder; arrays and lists an empty one.
        /// A field of a script type binds to that script among <paramref name="siblings"/> (the same file) when there is one.</summary>
        internal static void FillFields(Component c, List<GameObject> siblings = null)
        {
            var owner = c.gameObject;
            if (owner.placeholderDepth >= MaxDepth) return;
            if (c.GetType().Assembly == typeof(Object).Assembly)
            {
                // built-in components: what a scene would give them (a sprite, a scroll view's content), no other objects;
                // a toggle joins the toggle group on its parent; a slider's target graphic is its handle's image
                if (c is UI.Toggle toggle && toggle.group == null && owner.transform.parent != null)
                    toggle.group = owner.transform.parent.gameObject.components.OfType<UI.ToggleGroup>().FirstOrDefault();
                if (c is UI.Slider slider && slider.targetGraphic == null)
                    slider.targetGraphic = (UI.Graphic)MakeFor(owner, "Handle", typeof(UI.Image), null);
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.GetValue(c) == null && (f.FieldType == typeof(RectTransform) || typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject)))
                        f.SetValue(c, MakeFor(owner, f.Name, f.FieldType, null));
                return;
            }
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var ft = f.FieldType;
                object value = null;
                if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                else if (typeof(Object).IsAssignableFrom(ft)) value = MakeFor(owner, f.Name, ft, siblings);
                if (value != null) f.SetValue(c, value);
            }
        }

        static object MakeFor(GameObject owner, string fieldName, Type ft, List<GameObject> siblings)
        {
            if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly != typeof(Object).Assembly && siblings != null)
                foreach (var go in siblings)
                    foreach (var comp in go.components) if (ft.IsInstanceOfType(comp)) return comp;
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
            {
                if (ft != typeof(GameObject) && ft != typeof(Component) && !CanMake(ft) && !typeof(Transform).IsAssignableFrom(ft)) return null;
                // a direct child named after the field, else one the same file places deeper under the owner
                var child = owner.transform.children.Find(t => t.name == fieldName)
                    ?? siblings?.Select(g => g.transform).FirstOrDefault(t => t.name == fieldName && t.Path.StartsWith(owner.transform.Path + "/"))
                    ?? MakeChild(owner, fieldName);
                if (ft == typeof(GameObject)) return child.gameObject;
                if (ft == typeof(Component) || typeof(Transform).IsAssignableFrom(ft)) return child;
                var comp = child.gameObject.components.FirstOrDefault(ft.IsInstanceOfType);
                if (comp != null) return comp;
                comp = child.gameObject.AddComponent(ft);
                if (child.gameObject.building) FillFields(comp, siblings);
                return comp;
            }
            return Blank(ft, fieldName);
        }

        /// <summary>A blank asset (sprite, clip, font...) standing in for art.</summary>
        internal static Object Blank(Type ft, string name)
        {
            if (ft.IsAbstract || ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var o = (Object)Activator.CreateInstance(ft, true);
            o.name = name;
            return o;
        }
    }

    /// <summary>Instantiate: a deep copy of an object tree; references inside the tree point into the copy.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            var root = CopyTree(srcGo, map, made);
            foreach (var kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map, sc.GetType().Assembly == typeof(Object).Assembly);
            root.name = srcGo.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            Engine.FinishBuild(made);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var go = new GameObject(src.name) { building = true, placeholder = src.placeholder, placeholderDepth = src.placeholderDepth, activeSelfField = src.activeSelfField };
            made.Add(go);
            map[src] = go;
            var st = (RectTransform)src.transform; var dt = (RectTransform)go.transform;
            dt.localPos = st.localPos; dt.localScaleV = st.localScaleV; dt.localEuler = st.localEuler;
            dt.sizeDeltaV = st.sizeDeltaV; dt.anchorMinV = st.anchorMinV; dt.anchorMaxV = st.anchorMaxV; dt.pivotV = st.pivotV;
            map[st] = dt;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, map, made).transform.SetParent(go.transform, false);
            foreach (var c in go.components) Engine.ComponentAdded(c);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool engineType)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map, 0));
                }
        }

        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || typeof(Events.UnityEventBase).IsAssignableFrom(t) || t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;

        static object Map(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case string _: return v;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map, depth + 1), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Map(x, map, depth + 1));
                    return nl;
            }
            if (v.GetType().IsValueType || depth > 8) return v;
            var copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map, false);
            return copy;
        }
    }
}
