/*
 * Classifies a runtime Type into TypeEnum categories and lists enum member names. GetTypeEnum
 * checks primitives first, then constructed List, Dictionary and KeyValuePair generics, then
 * enums, string and DateTime. Last come non-generic structs and classes whose namespace is neither
 * System nor under System. Anything else comes back UNIDENTIFIED, including other primitives such
 * as byte or char, other generics, and types in the global namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ShareLib
{
    public sealed class TypeUtil
    {
        public enum TypeEnum
        {
            // enum type에 Value값
            /// <summary>
            /// 미확인 Type
            /// </summary>
            UNIDENTIFIED = 0,
            ENUM = 1,
            BOOL = 2,
            UINT32 = 3,
            INT32 = 4,
            UINT64 = 5,
            INT64 = 6,
            FLOAT = 7,
            DOUBLE = 8,
            STRING = 9,
            DATETIME = 10,

            // Container Type
            KEY_VALUE_PAIR = 11,
            CUSTOM_CLASS = 12,
            CUSTOM_STRUCT = 13,
            COLLECTION_LIST = 14,
            COLLECTION_DICTIONALY = 15,
            ARRAY = 16,
            /// <summary>
            /// Follows the last member, so it equals 17, the number of members before it.
            /// </summary>
            TYPE_ENUM_CNT,
        }

        /// <summary>
        /// enum to string 하지않고 이름 리턴
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static List<string> GetEnumStringList<ENUM_TYPE>() where ENUM_TYPE : struct, IConvertible
        {
            // The constraint admits non-enum structs, so a type such as int gets this far and
            // throws.
            if (false == typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException($"TypeUtil.GetEnumStringList,  ENUM_TYPE must be an enumerated type");
            }

            // Returns a new list on each call, so callers can change it without affecting later
            // calls.
            return new List<string>(Enum.GetNames(typeof(ENUM_TYPE)));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static TypeEnum GetTypeEnum(Type type)
        {
            // Primitive types not listed below, such as byte, short or char, fall through to
            // UNIDENTIFIED.
            if (type.IsPrimitive && type.IsValueType)
            {
                if (typeof(int) == type)
                {
                    return TypeEnum.INT32;
                }
                else if (typeof(uint) == type)
                {
                    return TypeEnum.UINT32;
                }
                else if (typeof(long) == type)
                {
                    return TypeEnum.INT64;
                }
                else if (typeof(ulong) == type)
                {
                    return TypeEnum.UINT64;
                }
                else if (typeof(bool) == type)
                {
                    return TypeEnum.BOOL;
                }
                else if (typeof(float) == type)
                {
                    return TypeEnum.FLOAT;
                }
                else if (typeof(double) == type)
                {
                    return TypeEnum.DOUBLE;
                }
            }
            else
            {
                // Generic types are decided only here; e.g. List<int> gives COLLECTION_LIST, while
                // Nullable<int> or HashSet<int> give UNIDENTIFIED.
                if (type.IsGenericType)
                {
                    // Requiring a constructed type excludes the open definition typeof(List<>),
                    // which is also generic.
                    if (typeof(List<>) == type.GetGenericTypeDefinition()
                        && type.IsConstructedGenericType)
                    {
                        return TypeEnum.COLLECTION_LIST;
                    }
                    else if (typeof(Dictionary<,>) == type.GetGenericTypeDefinition()
                       && type.IsConstructedGenericType)
                    {
                        return TypeEnum.COLLECTION_DICTIONALY;
                    }
                    else if (typeof(KeyValuePair<,>) == type.GetGenericTypeDefinition()
                        && type.IsConstructedGenericType
                        && type.IsValueType)
                    {
                        return TypeEnum.KEY_VALUE_PAIR;
                    }
                }
                else
                {
                    // Enum is tested before the namespace rule, so a user enum reports ENUM rather
                    // than CUSTOM_STRUCT.
                    if (type.IsEnum)
                    {
                        return TypeEnum.ENUM;
                    }
                    else if (typeof(string) == type)
                    {
                        return TypeEnum.STRING;
                    }
                    else if (typeof(DateTime) == type)
                    {
                        return TypeEnum.DATETIME;
                    }
                    else if (null != type.Namespace && "System" != type.Namespace && false == type.Namespace.StartsWith("System."))
                    {
                        // Reached only for non-generic, non-enum types outside System and its
                        // sub-namespaces. Decimal and Guid, both in System, stay UNIDENTIFIED, and
                        // so do interfaces, which are neither class nor value type.
                        if (false == type.IsClass
                            && false == type.IsGenericType
                            && type.IsValueType)
                        {
                            return TypeEnum.CUSTOM_STRUCT;
                        }
                        else if (type.IsClass
                          && false == type.IsGenericType
                          && false == type.IsValueType)
                        {
                            return TypeEnum.CUSTOM_CLASS;
                        }
                    }
                }
            }

            return TypeEnum.UNIDENTIFIED;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsCustomValueType(Type type)
        {
            // Mirrors the namespace rule of GetTypeEnum but also counts enums, which are
            // non-primitive value types; e.g. a user enum gives true and DateTime gives false.
            return type.IsValueType && !type.IsPrimitive && null != type.Namespace && "System" != type.Namespace && !type.Namespace.StartsWith("System.");
        }
    }
}
