/*
 * Maps an enum's values to their numbers as long and back, building both tables once when the
 * generic class is first initialized for ENUM_TYPE. Get turns a value into its number and throws
 * for unnamed values, while TryGet and IsExists look numbers up without throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace ShareLib.Cache
{
    public static class StaticEnumInt64Cache<ENUM_TYPE>
    {
        /// <summary>
        /// Static initializers run in this order, so a non-enum ENUM_TYPE fails in
        /// CreateNumberToEnumTable, and the runtime then throws TypeInitializationException on this
        /// and every later use of the class.
        /// </summary>
        private static readonly Dictionary<long, ENUM_TYPE> numberToEnumTable = CreateNumberToEnumTable();
        private static readonly Dictionary<ENUM_TYPE, long> enumToNumberTable = CreateEnumToNumberTable();

        public static long Get(ENUM_TYPE key)
        {

            // Only named values are in the table, so a cast such as (MyEnum)99 or an unnamed flag
            // combination throws ArgumentException.
            if (enumToNumberTable.TryGetValue(key, out long numberValue))
                return numberValue;
            else throw new ArgumentException($"StaticEnumInt64Cache.Get, invalid input enum : {key}");
        }

        public static bool IsExists(int enumNumber)
        {
            return numberToEnumTable.ContainsKey(enumNumber);
        }

        public static bool TryGet(long enumNumber, out ENUM_TYPE value)
        {
            if (numberToEnumTable.TryGetValue(enumNumber, out ENUM_TYPE findValue))
            {
                value = findValue;
                return true;
            }

            value = default;
            return false;
        }

        private static Dictionary<long, ENUM_TYPE> CreateNumberToEnumTable()
        {
            if (!typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException($"StaticEnumInt64Cache, not enum type : {typeof(ENUM_TYPE).ToString()}");
            }

            // Enum.GetValues lists a shared value once per name, so A = 1, B = 1 gives 1 twice;
            // Distinct keeps one so ToDictionary does not throw on a duplicate key.
            Dictionary<long, ENUM_TYPE> table = Enum.GetValues(typeof(ENUM_TYPE)).Cast<ENUM_TYPE>().Distinct().ToDictionary(enumValue => Convert.ToInt64(enumValue), enumValue => enumValue);
            return table;
        }

        private static Dictionary<ENUM_TYPE, long> CreateEnumToNumberTable()
        {
            if (!typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException($"StaticEnumNameCache, not enum type : {typeof(ENUM_TYPE).ToString()}");
            }

            Dictionary<ENUM_TYPE, long> table = Enum.GetValues(typeof(ENUM_TYPE)).Cast<ENUM_TYPE>().Distinct().ToDictionary(enumValue => enumValue, enumValue => Convert.ToInt64(enumValue));
            return table;
        }
    }
}
