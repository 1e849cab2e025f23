/*
 * Caches typeof(OBJECT_TYPE), its Name and its GetHashCode result once per generic instantiation;
 * Name has no namespace, so List<int> gives List`1.
 */
using System;

namespace ShareLib.Cache
{
    public static class StaticType<OBJECT_TYPE>
    {
        public static Type ObjectType { get => objectType; }
        public static string ObjectName { get => objectName; }
        public static int ObjectDynamicHash { get => objectTypeDynamicHash; }
        private static readonly Type objectType = typeof(OBJECT_TYPE);
        private static readonly string objectName = typeof(OBJECT_TYPE).Name;
        private static readonly int objectTypeDynamicHash = typeof(OBJECT_TYPE).GetHashCode();
    }
}
