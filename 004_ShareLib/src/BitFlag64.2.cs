/*
 * Typed front for the BitFlag64 struct: enum members act as bit indices 0 to 63 into one Int64.
 * Both constructors run ValidateEnumType, which throws ArgumentException for non-enum types and
 * for members outside 0 to 63; each member value is read through Convert.ToInt32. SetEnable,
 * SetDisable and IsEnable accept any Enum, convert it to int and pass it to the struct, whose
 * CalculateFlag range-checks it again.
 */
using System;
using System.Runtime.CompilerServices;

namespace ShareLib
{
    public class BitFlag64<ENUM_TYPE> where ENUM_TYPE : struct, IConvertible
    {
        BitFlag64 m_BitFlag64;

        public BitFlag64(BitFlag64<ENUM_TYPE> bitFlag32)
        {
            // Copies the flag value into a new struct, so the two instances change independently.
            this.m_BitFlag64 = new BitFlag64(bitFlag32.GetFlags());
            ValidateEnumType();
        }

        public BitFlag64(long defaultFlag = 0L)
        {
            this.m_BitFlag64 = new BitFlag64(defaultFlag);
            ValidateEnumType();
        }

        static void ValidateEnumType()
        {
            // Type 검증
            if (false == typeof(ENUM_TYPE).IsEnum) throw new ArgumentException($"BitFlag64<ENUM_TYPE>, ENUM_TPYE is not enum : {typeof(ENUM_TYPE).Name}");

            // 맴버변수 int값 검증
            foreach (ENUM_TYPE val in Enum.GetValues(typeof(ENUM_TYPE)))
            {
                Enum myVal = (Enum)Enum.Parse(typeof(ENUM_TYPE), val.ToString());
                int intVal = Convert.ToInt32(myVal);
                if (BitFlag64.VALID_MIN_INDEX_VALUE > intVal || BitFlag64.VALID_MAX_INDEX_VALUE < intVal) throw new ArgumentException($"BitFlag64<ENUM_TYPE>, wrong enum value(value range 0 ~ 63) : {typeof(ENUM_TYPE).Name}");
            }
        }

        public void SetEnable(Enum index)
        {
            this.m_BitFlag64.SetEnableIndex(EnumValueToInt16(index));
        }

        public void SetDisable(Enum index)
        {
            this.m_BitFlag64.SetDisableIndex(EnumValueToInt16(index));
        }

        public bool IsEnable(Enum index)
        {
            return this.m_BitFlag64.IsEnableIndex(EnumValueToInt16(index));
        }

        public Int64 GetFlags()
        {
            return this.m_BitFlag64.GetFlags();
        }

        public void Clear()
        {
            this.m_BitFlag64.Clear();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int64 CalculateFlag(Enum index)
        {
            // Computes the same single-bit mask as BitFlag64.CalculateFlag but without its range
            // check; e.g. a member with value 40 gives 1L << 40.
            return 1L << Convert.ToInt16(EnumValueToInt16(index));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int EnumValueToInt16(Enum index)
        {
            return Convert.ToInt32(index);
        }
    }

}
