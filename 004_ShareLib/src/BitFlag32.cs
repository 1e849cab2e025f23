/*
 * Holds up to 32 on/off flags in one Int32, addressed by bit index 0 to 31. Every index goes
 * through CalculateFlag, which throws ArgumentException outside that range and otherwise returns
 * the single-bit mask used to set, clear or test.
 */
using System;
using System.Runtime.CompilerServices;

namespace ShareLib
{
    public struct BitFlag32
    {
        public static int VALID_MIN_INDEX_VALUE = 0;
        public static int VALID_MAX_INDEX_VALUE = 31;

        private Int32 m_Flags;

        public BitFlag32(int defaultFlag)
        {
            m_Flags = defaultFlag;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetEnableIndex(int index)
        {
            m_Flags |= CalculateFlag(index);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetDisableIndex(int index)
        {
            Int32 flag = CalculateFlag(index);
            if (flag == (m_Flags & flag))
            {
                // XOR clears the bit only because the check above confirmed it is set; e.g. flags
                // 5 (0b101), index 2: mask 4, 5 & 4 == 4, 5 ^ 4 = 1.
                m_Flags ^= CalculateFlag(index);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool IsEnableIndex(int index)
        {
            int flag = CalculateFlag(index);
            return flag == (m_Flags & flag);
        }

        public Int32 GetFlags()
        {
            return m_Flags;
        }

        public void Clear()
        {
            m_Flags = 0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int32 CalculateFlag(int index)
        {
            if (VALID_MIN_INDEX_VALUE > index || VALID_MAX_INDEX_VALUE < index) throw new ArgumentException($"BitFlag32.CalculateFlag, invalid index(valid range : 0 ~ 31) : {index}");

            // Index 31 yields int.MinValue, a negative mask, which the bitwise tests still handle
            // correctly.
            return 1 << index;
        }
    }
    }
