/*
 * Holds a callback without keeping its target object alive: the method is stored as a MethodInfo,
 * and an instance target only through a WeakReference. Invoke calls the method by reflection with
 * the stored target, or with null for a static method. Once the target has been collected, Invoke
 * throws NullReferenceException, and IsAlive lets callers check beforehand.
 */
using System;

namespace ShareLib
{
    public class WeakReferenceAction<T>
    {
        System.WeakReference weakRefTarget;
        System.Reflection.MethodInfo method;

        public WeakReferenceAction(Action<T> action)
        {
            this.method = action.Method;
            if (method.IsStatic)
            {
                weakRefTarget = null;
            }
            else
            {
                weakRefTarget = new System.WeakReference(action.Target);
            }
        }

        public void Invoke(T obj)
        {
            if (method.IsStatic)
            {
                object[] param = { obj };
                method.Invoke(null, param);
            }
            else if (false == weakRefTarget.IsAlive)
                throw new NullReferenceException("WeakReferenceAction, target is already deallocated - 1");
            else
            {
                // The target can be collected between the IsAlive check and this read, so a second
                // null check is needed.
                var target = weakRefTarget.Target;
                if (null == target) throw new NullReferenceException("WeakReferenceAction, target is already deallocated - 2");

                object[] param = { obj };
                method.Invoke(target, param);
            }
        }

        public bool IsAlive
        {
            get
            {
                if (method.IsStatic) return true;
                else
                    return weakRefTarget.IsAlive;
            }
        }
    }
}
