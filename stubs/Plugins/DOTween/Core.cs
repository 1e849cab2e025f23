// Stand-in for DOTween's core (DG.Tweening.Core): getter/setter delegates, the tween manager and
// the hidden component that advances every running tween by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    // Lives on a DontDestroyOnLoad GameObject made by the first tween; its Update runs the tweens.
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }

        void OnDestroy()
        {
            TweenManager.Clear(this);
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent component;

        internal static void EnsureComponent()
        {
            if (component == null)
            {
                var go = new GameObject("[DOTween]");
                component = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureComponent();
            active.Add(t);
            return t;
        }

        // When the running component goes (the host resets the engine), its tweens go with it.
        internal static void Clear(DOTweenComponent destroyed)
        {
            if (ReferenceEquals(destroyed, component))
            {
                foreach (Tween t in active.ToArray())
                {
                    Kill(t);
                }
                component = null;
            }
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        internal static void Kill(Tween t)
        {
            t.active = false;
            t.isPlaying = false;
            active.Remove(t);
        }

        internal static List<Tween> ByTarget(object target)
        {
            return active.FindAll(t => t.active && Equals(t.target, target));
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (!t.active || !t.isPlaying)
                {
                    continue;
                }
                if (t.IsTargetLost())
                {
                    // As DOTween's safe mode: a tween whose target was destroyed is killed.
                    Kill(t);
                    continue;
                }
                try
                {
                    t.Goto(t.position + deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogError("DOTween: a tween failed and was killed: " + e);
                    Kill(t);
                    continue;
                }
                if (t.IsComplete && t.autoKill)
                {
                    Kill(t);
                }
            }
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogError("DOTween: an error in a tween callback: " + e);
            }
        }
    }

    // Arithmetic a value tweener needs for one value type.
    internal sealed class TweenMath<T>
    {
        internal readonly Func<T, T, T> Add;
        internal readonly Func<T, T, T> Subtract;
        internal readonly Func<T, float, T> Scale;

        internal TweenMath(Func<T, T, T> add, Func<T, T, T> subtract, Func<T, float, T> scale)
        {
            Add = add;
            Subtract = subtract;
            Scale = scale;
        }
    }

    internal static class TweenMath
    {
        internal static readonly TweenMath<float> FloatOps = new TweenMath<float>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
        internal static readonly TweenMath<Vector2> Vector2Ops = new TweenMath<Vector2>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
        internal static readonly TweenMath<Vector3> Vector3Ops = new TweenMath<Vector3>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
        internal static readonly TweenMath<Color> ColorOps = new TweenMath<Color>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
    }

    // A tween from the getter's value at start to an end value, written through the setter.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly TweenMath<T> math;
        // When set, gives the end value at start (for tweens whose end depends on the start).
        internal Func<T> endAtStartup;
        T startValue;
        T endValue;
        T changeValue;

        internal ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, TweenMath<T> math)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.math = math;
            loopDuration = duration;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (endAtStartup != null)
            {
                endValue = endAtStartup();
            }
            else if (isRelative)
            {
                endValue = math.Add(startValue, endValue);
            }
            changeValue = math.Subtract(endValue, startValue);
        }

        internal override void Apply(float eased, int loop)
        {
            T value = math.Add(startValue, math.Scale(changeValue, eased + loop));
            setter(value);
        }
    }

    // A shake that ends where it began (DOPunchPosition).
    internal sealed class PunchTweener : Tweener
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Vector3 punch;
        readonly int vibrato;
        readonly float elasticity;
        Vector3 startValue;

        internal PunchTweener(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.punch = punch;
            this.vibrato = Math.Max(1, vibrato);
            this.elasticity = Mathf.Clamp(elasticity, 0f, 1f);
            loopDuration = duration;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float eased, int loop)
        {
            // The punch here is a sine of vibrato half-waves, with the backward half-waves scaled
            // by elasticity and the whole shake fading linearly to zero as eased reaches 1;
            // DOTween computes its own set of punch points, so the path and timing differ from the
            // real plugin.
            double wave = Math.Sin(eased * Math.PI * vibrato);
            if (wave < 0)
            {
                wave *= elasticity;
            }
            setter(startValue + punch * (float)(wave * (1.0 - eased)));
        }
    }

    // A move to an end value with jumps of a given height on the way (DOJumpAnchorPos).
    internal sealed class JumpTweener : Tweener
    {
        readonly DOGetter<Vector2> getter;
        readonly DOSetter<Vector2> setter;
        readonly Vector2 endValue;
        readonly float jumpPower;
        readonly int numJumps;
        Vector2 startValue;

        internal JumpTweener(object target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float jumpPower, int numJumps, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.jumpPower = jumpPower;
            this.numJumps = Math.Max(1, numJumps);
            loopDuration = duration;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float eased, int loop)
        {
            Vector2 along = startValue + (endValue - startValue) * eased;
            // Height here is jumpPower times the absolute sine of the eased fraction, and x and y
            // both follow the OutQuad ease from ApplyLoop; DOTween moves the anchor linearly and
            // builds each jump from eased up-and-down loops, so the arc differs.
            along.y += jumpPower * (float)Math.Abs(Math.Sin(eased * Math.PI * numJumps));
            setter(along);
        }
    }
}
