/*
 * Wraps a two- or three-argument Action so it can be called later without keeping the delegate's
 * target object alive. The constructor splits the delegate into its MethodInfo and, for instance
 * methods, a WeakReference to the target. Invoke then calls the method through reflection, passing
 * the arguments packed in an object array. Static methods have no target, so they are always
 * callable and always report IsAlive as true. Callers can poll IsAlive before calling Invoke,
 * because Invoke throws NullReferenceException once the target has been collected.
 */
using System;

namespace ShareLib
{
    public class WeakReferenceAction<T1, T2>
    {
        /// <summary>
        /// Null for static methods; every use is guarded by method.IsStatic, so it is never
        /// dereferenced in that case.
        /// </summary>
        private WeakReference weakRefTarget;
        private System.Reflection.MethodInfo method;

        public WeakReferenceAction(Action<T1, T2> action)
        {
            method = action.Method;
            if(method.IsStatic)
            {
                weakRefTarget = null;
            }
            else
            {
                weakRefTarget = new WeakReference(action.Target);
            }
        }

        public void Invoke(T1 obj1, T2 obj2)
        {
            if (method.IsStatic)
            {
                object[] ar = { obj1, obj2 };
                method.Invoke(null, ar);
            }
            else
            {
                if (weakRefTarget.IsAlive == false)
                    throw new NullReferenceException("WeakReferenceAction<T1, T2>, target is already deallocated - 1");

                // The target can be collected between the IsAlive check and this read, so the
                // strong reference taken here is checked again for null before use.
                var target = weakRefTarget.Target;
                if (target == null)
                    throw new NullReferenceException("WeakReferenceAction<T1, T2>, target is already deallocated - 2");

                object[] ar = { obj1, obj2 };
                // MethodInfo.Invoke wraps any exception thrown by the called method in a
                // TargetInvocationException.
                method.Invoke(target, ar);
            }
        }

        public bool IsAlive
        {
            get
            {
                if (method.IsStatic)
                    return true;
                return weakRefTarget.IsAlive;
            }
        }
    }

    public class WeakReferenceAction<T1, T2, T3>
    {
        private WeakReference weakRefTarget;
        private System.Reflection.MethodInfo method;

        public WeakReferenceAction(Action<T1, T2, T3> action)
        {
            method = action.Method;
            if (method.IsStatic)
            {
                weakRefTarget = null;
            }
            else
            {
                weakRefTarget = new WeakReference(action.Target);
            }
        }

        public void Invoke(T1 obj1, T2 obj2, T3 obj3)
        {
            if (method.IsStatic)
            {
                object[] ar = { obj1, obj2, obj3 };
                method.Invoke(null, ar);
            }
            else
            {
                if (weakRefTarget.IsAlive == false)
                    throw new NullReferenceException("WeakReferenceAction<T1, T2, T3>, target is already deallocated - 1");

                var target = weakRefTarget.Target;
                if (target == null)
                    throw new NullReferenceException("WeakReferenceAction<T1, T2, T3>, target is already deallocated - 2");

                object[] ar = { obj1, obj2, obj3 };
                method.Invoke(target, ar);
            }
        }

        public bool IsAlive
        {
            get
            {
                if (method.IsStatic)
                    return true;
                return weakRefTarget.IsAlive;
            }
        }
    }
}
