// Stand-in for the Unity engine: what scenes and prefabs would hold. Builds GameObjects from the plain-text
// scene/prefab placeholder files (one GameObject a line: "<path>" or "<path>: Script1, Script2(List=a b c)", optionally followed by
// " -> Target/Path.Method(arg)" for a listener the editor would have wired, and by " => Clip: Method@seconds Child/Path.field=value@seconds"
// for the events of an Animator's or Animation's clip: a trigger or Play of that name, or "Entry", the clip that plays first) and gives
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
            var values = new List<(GameObject, Type, string)>();   // "Script(List=a b c; Speed=2)": fields the editor filled
            var listeners = new List<(GameObject, string)>();
            var clips = new List<(GameObject, string)>();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var clipSpecs = line.Split(new[] { " => " }, StringSplitOptions.None);
                var arrows = clipSpecs[0].Split(new[] { " -> " }, StringSplitOptions.None);
                line = arrows[0].Trim();
                int colon = line.IndexOf(':');
                var path = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('/');
                bool inactive = path.EndsWith(" (inactive)");   // "<path> (inactive)": the object starts inactive, as unticked in the editor
                if (inactive) path = path.Substring(0, path.Length - " (inactive)".Length).TrimEnd();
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
                if (inactive) parent.activeSelfField = false;
                for (int i = 1; i < arrows.Length; i++) listeners.Add((parent, arrows[i].Trim()));
                for (int i = 1; i < clipSpecs.Length; i++) clips.Add((parent, clipSpecs[i].Trim()));
                if (colon < 0) continue;
                foreach (var s in line.Substring(colon + 1).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
                {
                    int open = s.IndexOf('(');
                    var type = FindType(open < 0 ? s : s.Substring(0, open).Trim());
                    if (type == null) Debug.LogError($"{Path.GetFileName(file)}: script '{s}' not found");
                    else scripts.Add((parent, type));
                    if (type != null && open > 0) values.Add((parent, type, s.Substring(open + 1).TrimEnd(')')));
                }
            }
            var added = new List<Component>();
            foreach (var (go, type) in scripts) added.Add(go.AddComponent(type));
            foreach (var (go, type, spec) in values) SetLists(go.components.First(type.IsInstanceOfType), spec, byPath);
            foreach (var c in added) FillFields(c, made);
            foreach (var (go, spec) in listeners) AddListener(go, spec, byPath, file);
            foreach (var (go, spec) in clips) AddClipEvents(go, spec, file);
            // the file's objects and the placeholders made for their fields, parents before children
            return made.Where(g => g.transform.parent == null).SelectMany(g => g.Descendants(true)).ToList();
        }

        /// <summary>"Target/Path.Method(arg)": a persistent listener on the object's Button.onClick, Toggle/Slider.onValueChanged
        /// or InputField.onEndEdit. arg: nothing, a number, true/false, "text", or an object path in the same file.</summary>
        static void AddListener(GameObject go, string spec, Dictionary<string, GameObject> byPath, string file)
        {
            int open = spec.IndexOf('('), dot = (open < 0 ? spec : spec.Substring(0, open)).LastIndexOf('.');
            var ev = go.components.Select(c => c is UI.Button b ? b.onClick : c is UI.Toggle t ? t.onValueChanged : c is UI.Slider sl ? sl.onValueChanged
                : c is UI.InputField f ? (Events.UnityEventBase)f.onEndEdit : null).FirstOrDefault(e => e != null);
            if (dot < 0 || ev == null || !byPath.TryGetValue(spec.Substring(0, dot).Trim(), out var target))
            {
                Debug.LogError($"{Path.GetFileName(file)}: listener '{spec}' on '{go.name}' can't be set (needs a Button, Toggle, Slider or InputField and a target in the file)");
                return;
            }
            var call = new Events.PersistentCall { target = target, method = (open < 0 ? spec.Substring(dot + 1) : spec.Substring(dot + 1, open - dot - 1)).Trim() };
            var arg = open < 0 ? "" : spec.Substring(open + 1).TrimEnd(')', ' ').Trim();
            if (arg.Length > 0)
            {
                call.hasArgument = true;
                if (arg.StartsWith("\"")) call.argument = arg.Trim('"');
                else if (arg == "true" || arg == "false") call.argument = arg == "true";
                else if (int.TryParse(arg, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var i)) call.argument = i;
                else if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var fl)) call.argument = fl;
                else if (byPath.TryGetValue(arg, out var argGo)) call.argument = argGo;
                else Debug.LogError($"{Path.GetFileName(file)}: listener argument '{arg}' is no literal and no object of the file");
            }
            ev.persistentCalls.Add(call);
        }

        /// <summary>"Clip: Method@0.5 Child.field=value@1": the events of the named clip of the object's Animation, else its Animator.</summary>
        static void AddClipEvents(GameObject go, string spec, string file)
        {
            int colon = spec.IndexOf(':');
            var player = go.components.OfType<Animation>().FirstOrDefault()?.clips ?? go.GetComponent<Animator>().clips;   // an Animator is made when missing
            if (colon < 0) { Debug.LogError($"{Path.GetFileName(file)}: clip events '{spec}' on '{go.name}' need 'Clip: Method@seconds'"); return; }
            foreach (var e in spec.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                player.events.Add(new ClipEvent { clip = spec.Substring(0, colon).Trim(), method = e.Substring(0, e.LastIndexOf('@')),
                    time = float.Parse(e.Substring(e.LastIndexOf('@') + 1), System.Globalization.CultureInfo.InvariantCulture) });
        }

        /// <summary>"Field=a b c; Other=x": a number, flag or text field's value; an object field: the object at that path in the
        /// same file; a list or array field of strings, of blank assets (a GameObject: a blank prefab) named a, b, c,
        /// or of components: the objects at those paths in the same file.</summary>
        static void SetLists(Component c, string spec, Dictionary<string, GameObject> byPath)
        {
            foreach (var part in spec.Split(';').Select(x => x.Trim()).Where(x => x.Contains("=")))
            {
                var f = c.GetType().GetField(part.Substring(0, part.IndexOf('=')).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var elem = f?.FieldType.IsArray == true ? f.FieldType.GetElementType() : f?.FieldType.IsGenericType == true ? f.FieldType.GetGenericArguments()[0] : null;
                var value = part.Substring(part.IndexOf('=') + 1).Trim();
                if (f != null && (f.FieldType.IsPrimitive || f.FieldType == typeof(string))) { f.SetValue(c, Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture)); continue; }
                if (f != null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)) && byPath.TryGetValue(value, out var target))
                {
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? target : typeof(Transform).IsAssignableFrom(f.FieldType) ? target.transform : (object)target.GetComponent(f.FieldType));
                    continue;
                }
                if (elem == null) { Debug.LogError($"{c.GetType().Name}: no list field in '{part}'"); continue; }
                var items = part.Substring(part.IndexOf('=') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => elem == typeof(string) ? v : elem == typeof(GameObject) ? new GameObject(v, true) { placeholder = true }
                        : typeof(Component).IsAssignableFrom(elem) && byPath.TryGetValue(v, out var go) ? go.components.FirstOrDefault(elem.IsInstanceOfType) : (object)Blank(elem, v)).ToList();
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                foreach (var item in items) list.Add(item);
                if (f.FieldType.IsArray) { var a = Array.CreateInstance(elem, list.Count); list.CopyTo(a, 0); f.SetValue(c, a); }
                else f.SetValue(c, list);
            }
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
                // Unity also leaves unset references of its own components (an Image's sprite, for
                // one) null. Here their public RectTransform and non-component asset fields get
                // placeholders, and a Toggle or Slider gets a group or handle that no scene
                // assigned.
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
                case Events.UnityEventBase e:
                    var ne = (Events.UnityEventBase)Activator.CreateInstance(e.GetType());
                    foreach (var pc in e.persistentCalls)
                        ne.persistentCalls.Add(new Events.PersistentCall { target = (GameObject)Map(pc.target, map, depth), method = pc.method, argument = pc.argument is GameObject ago ? Map(ago, map, depth) : pc.argument, hasArgument = pc.hasArgument });
                    return ne;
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
