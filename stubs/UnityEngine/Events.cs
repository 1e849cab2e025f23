// Stand-in for the Unity engine: UnityEngine.Events. UnityEvents keep their listeners and call them on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>Listeners a scene or prefab would hold (from a placeholder file's "-> Target.Method(arg)"); called before runtime listeners.</summary>
        internal readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();
        internal void CallPersistent(object dynamicArg, bool hasDynamic)
        {
            foreach (var c in persistentCalls.ToArray())
                try { c.Invoke(dynamicArg, hasDynamic); } catch (Exception e) { Debug.LogException(e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }
        public override string ToString() => GetType().Name;
    }

    /// <summary>A persistent listener: a method (by name) on a script of the target object, with a fixed or the event's argument.</summary>
    internal sealed class PersistentCall
    {
        internal GameObject target;
        internal string method;
        internal object argument;   // null, a literal (int, float, bool, string) or a GameObject
        internal bool hasArgument;

        internal void Invoke(object dynamicArg, bool hasDynamic)
        {
            if (target == null) return;
            foreach (var c in target.components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != method) continue;
                        var ps = m.GetParameters();
                        if (ps.Length == 0 && !hasArgument) { m.Invoke(c, null); return; }
                        if (ps.Length != 1) continue;
                        var value = hasArgument ? Convert(argument, ps[0].ParameterType) : hasDynamic ? dynamicArg : ps[0].HasDefaultValue ? ps[0].DefaultValue : null;
                        if (value != null && !ps[0].ParameterType.IsInstanceOfType(value)) continue;
                        m.Invoke(c, new[] { value });
                        return;
                    }
            }
            Debug.LogError($"Persistent listener: no method {method} on '{target.name}'");
        }

        static object Convert(object arg, Type type)
        {
            if (arg is GameObject go)
            {
                if (type.IsInstanceOfType(go)) return go;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            try { return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { return arg; }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Only AddListener and RemoveAllListeners exist here; Unity's UnityEvent also has
        /// RemoveListener to drop a single callback.
        /// </summary>
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        internal bool HasListeners => listeners.Count + persistentCalls.Count > 0;
        public void Invoke()
        {
            CallPersistent(null, false);
            foreach (var l in listeners.ToArray())
                try { l(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// As with the parameterless event, this stub offers no RemoveListener, unlike Unity's
        /// UnityEvent&lt;T0&gt;.
        /// </summary>
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0)
        {
            CallPersistent(arg0, true);
            foreach (var l in listeners.ToArray())
                try { l(arg0); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}
