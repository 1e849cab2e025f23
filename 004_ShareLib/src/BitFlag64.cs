/*
 * Holds up to 64 on/off flags in one Int64, addressed by bit index 0 to 63. CalculateFlag
 * validates each index and returns its single-bit mask. SetEnableIndex ORs the mask in,
 * SetDisableIndex XORs it out only when the bit is set, and IsEnableIndex tests it.
 */
using System;
using System.Runtime.CompilerServices;

namespace ShareLib
{
    public struct BitFlag64
    {
        public static int VALID_MIN_INDEX_VALUE = 0;
        public static int VALID_MAX_INDEX_VALUE = 63;

        private Int64 m_Flags;

        public BitFlag64(long defaultFlag )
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
            Int64 flag = CalculateFlag(index);
            if (flag == (m_Flags & flag))
            {
                m_Flags ^= CalculateFlag(index);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool IsEnableIndex(int index)
        {
            Int64 flag = CalculateFlag(index);
            return flag == (m_Flags & flag);
        }

        public Int64 GetFlags()
        {
            return m_Flags;
        }

        public void Clear()
        {
            m_Flags = 0L;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int64 CalculateFlag(int index)
        {
            if (VALID_MIN_INDEX_VALUE > index || VALID_MAX_INDEX_VALUE < index) throw new ArgumentException($"BitFlag64.CalculateFlag, invalid index(valid range : 0 ~ 63) : {index}");

            // The long literal lets indices 32 to 63 reach the upper half; index 63 produces
            // long.MinValue.
            return 1L << index;
        }
    }
    }
