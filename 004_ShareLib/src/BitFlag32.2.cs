/*
 * Typed front for the BitFlag32 struct: callers set, clear and test bits by enum member, and each
 * member's integer value serves as the bit index. Every constructor runs ValidateEnumType, which
 * throws ArgumentException for non-enum types and for members outside 0 to 31, so a bad enum fails
 * at construction rather than on first use. Flag operations convert the Enum to int and hand it to
 * the inner struct, whose CalculateFlag range-checks it again.
 */
using System;
using System.Runtime.CompilerServices;

namespace ShareLib
{
    public class BitFlag32<ENUM_TYPE> where ENUM_TYPE : struct, IConvertible
    {
        BitFlag32 m_BitFlag32;

        public BitFlag32(BitFlag32<ENUM_TYPE> bitFlag32)
        {
            // The inner struct is a value, so the copy gets its own flags; later changes to either
            // instance don't affect the other.
            this.m_BitFlag32 = new BitFlag32(bitFlag32.GetFlags());
            ValidateEnumType();
        }

        public BitFlag32(int defaultFlag = 0)
        {
            this.m_BitFlag32 = new BitFlag32(defaultFlag);
            ValidateEnumType();
        }

        static void ValidateEnumType()
        {
            // Type 검증
            if (false == typeof(ENUM_TYPE).IsEnum) throw new ArgumentException($"BitFlag32<ENUM_TYPE>, ENUM_TPYE is not enum : {typeof(ENUM_TYPE).Name}");

            // 맴버변수 int값 검증
            foreach (ENUM_TYPE val in Enum.GetValues(typeof(ENUM_TYPE)))
            {
                Enum myVal = (Enum)Enum.Parse(typeof(ENUM_TYPE), val.ToString());
                int intVal = Convert.ToInt32(myVal);
                // Example: members A = 0 and B = 5 pass, while a member equal to 32 throws.
                if (BitFlag32.VALID_MIN_INDEX_VALUE > intVal || BitFlag32.VALID_MAX_INDEX_VALUE < intVal) throw new ArgumentException($"BitFlag32<ENUM_TYPE>, wrong enum value(valid range 0 ~ 31) : {typeof(ENUM_TYPE).Name}");
            }
        }

        public void SetEnable(Enum index)
        {
            this.m_BitFlag32.SetEnableIndex(EnumValueToInt32(index));
        }
        public void SetDisable(Enum index)
        {
            this.m_BitFlag32.SetDisableIndex(EnumValueToInt32(index));
        }

        public bool IsEnable(Enum index)
        {
            return this.m_BitFlag32.IsEnableIndex(EnumValueToInt32(index));
        }

        public Int32 GetFlags()
        {
            return this.m_BitFlag32.GetFlags();
        }

        public void Clear()
        {
            this.m_BitFlag32.Clear();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int64 CalculateFlag(Enum index)
        {
            return 1L << Convert.ToInt16(EnumValueToInt32(index));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int EnumValueToInt32(Enum index)
        {
            return Convert.ToInt32(index);
        }
    }
    }
