using System;

namespace ShareLib
{
    /// <summary>
    /// GetType().GetHashCode()성능 향상을 위한 static class, 내부적으로 Reflection을 할 때 사용
    /// </summary>
    public sealed class RuntimeTypeHash<TYPE>
    {
        internal static readonly Type type = typeof(TYPE);
        internal static readonly int typeHash = typeof(TYPE).GetHashCode();

        public static Type Type
        {
            get
            {
                return type;
            }
        }

        public static int TypeHash
        {
            get
            {
                return typeHash;
            }
        }
    }
}
