/*
 * Typed wrapper over WeakReference: Target casts the stored object to T, and IsAlive and
 * TryGetTarget read Target once and report whether it is non-null. Reading the target into a local
 * keeps the object reachable while it is used, unlike checking IsAlive and then reading Target
 * separately.
 */
using System;

namespace ShareLib
{
    public sealed class CustomWeakReference<T> : WeakReference
    {
        public CustomWeakReference(T target) : base(target)
        {
        }

        public CustomWeakReference(T target, bool trackResurrection) : base(target, trackResurrection)
        {
        }

        ~CustomWeakReference()
        {
        }

        public override bool IsAlive
        {
            get
            {
                T target = Target;
                return target != null;
            }
        }

        public new T Target
        {
            get
            {
                return (T)base.Target;
            }
            set
            {
                base.Target = value;
            }
        }

        public void SetTarget(T target)
        {
            Target = target;
        }

        public bool TryGetTarget(out T target)
        {
            target = Target;
            if (null == target) return false;
            else return true;
        }
    }
}
