/*
 * Maps enum values to names and names back to values, with both tables built once when the generic
 * class is first initialized for ENUM_TYPE. A non-enum ENUM_TYPE makes that initialization throw,
 * so every use of the class then fails with TypeInitializationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShareLib.Cache
{
    public static class StaticEnumNameCache<ENUM_TYPE>
    {
        private static readonly Dictionary<string, ENUM_TYPE> stringToEnumTable = CreateStringToEnumTable();
        private static readonly Dictionary<ENUM_TYPE, string> enumToStringTable = CreateEnumToStringTable();

        public static string Get(ENUM_TYPE key)
        {
            // Only named values are found; an undefined cast value throws ArgumentException.
            if (enumToStringTable.TryGetValue(key, out string stringValue))
                return stringValue;
            else throw new ArgumentException($"invalid intpu enum : {key}");
        }

        public static bool TryGet(string enumString, out ENUM_TYPE value)
        {
            // The dictionary uses its default ordinal, case-sensitive comparer, so "a" does not
            // find A, and numeric or comma-separated strings are not accepted as Enum.Parse would
            // accept them.
            if (stringToEnumTable.TryGetValue(enumString, out ENUM_TYPE findValue))
            {
                value = findValue;
                return true;
            }

            value = default;
            return false;
        }

        private static Dictionary<ENUM_TYPE, string> CreateEnumToStringTable()
        {
            if(!typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException($"StaticEnumNameCache, not enum type : {typeof(ENUM_TYPE).ToString()}");
            }

            // Distinct leaves one entry per value, so for aliases A = 1, B = 1 the name kept is
            // whichever one enumValue.ToString() returns for 1.
            Dictionary<ENUM_TYPE, string> table = Enum.GetValues(typeof(ENUM_TYPE)).Cast<ENUM_TYPE>().Distinct().ToDictionary(enumValue => enumValue, enumValue => enumValue.ToString());
            return table;
        }

        private static Dictionary<string, ENUM_TYPE> CreateStringToEnumTable()
        {
            if (!typeof(ENUM_TYPE).IsEnum)
            {
                throw new ArgumentException($"StaticEnumNameCache, not enum type : {typeof(ENUM_TYPE).ToString()}");
            }

            // GetNames lists every alias, so A and B both map to 1 here while the reverse table
            // holds a single name, and Get may return a different name than the one looked up.
            Dictionary<string, ENUM_TYPE> table = Enum.GetNames(typeof(ENUM_TYPE)).ToDictionary(name => name, name => (ENUM_TYPE)Enum.Parse(typeof(ENUM_TYPE), name));
            return table;
        }
    }
}
