/*
 * Packs and unpacks integer fields stored at a bit offset and length inside an int or long. A
 * BitFieldInt32Info or BitFieldInt64Info computes the field's mask and its complement once,
 * through the MakeMask helpers, which reject offsets and lengths that don't fit. Extract and Apply
 * then reuse those masks on each call. The list element accessors cache one list entry, so
 * repeated reads use the cached value and Apply writes a new packed value to both the list and the
 * cache.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;


namespace ShareLib
{
    public static class BitUtil
    {
        public const int MAX_UINT32_SHIFT_COUNT = 31;
        public const int MAX_UINT64_SHIFT_COUNT = 63;
        public const int MAX_UINT32_MASK_LENGHT = 32;
        public const int MAX_UINT64_MASK_LENGHT = 64;

        public sealed class BitFieldInt32Info
        {
            public readonly int Offset;
            public readonly int Length;
            public readonly int Mask;
            public readonly int ExcludeMask;

            public BitFieldInt32Info(int offset, int length)
            {
                this.Offset = offset;
                this.Length = length;
                this.Mask = BitUtil.MakeInt32MaskFiled(offset, length);
                this.ExcludeMask = BitUtil.MakeInt32ExcludeMaskFiled(offset, length);
            }
        }
        public sealed class BitFieldInt64Info
        {
            public readonly int Offset;
            public readonly int Length;
            public readonly long Mask;
            public readonly long ExcludeMask;

            public BitFieldInt64Info(int offset, int length)
            {
                this.Offset = offset;
                this.Length = length;
                this.Mask = BitUtil.MakeInt64MaskFiled(offset, length);
                this.ExcludeMask = BitUtil.MakeInt64ExcludeMaskFiled(offset, length);
            }
        }

        public static int Extract(BitFieldInt32Info info, int source)
        {
            // Masks first, then shifts as unsigned, so a field touching the top bit comes back
            // non-negative; e.g. offset 4, length 3 gives mask 0x70, and source 0x5A yields 0x50
            // >> 4 = 5.
            return (int)((uint)(source & info.Mask) >> info.Offset);
        }

        public static int Apply(BitFieldInt32Info info, int source, int value)
        {
            int valuePos = value << info.Offset;
            // ORing with the mask changes it only if the shifted value has bits outside the field;
            // e.g. with mask 0x70, value 5 shifts to 0x50 and passes, value 9 shifts to 0x90 and
            // throws, and any negative value also throws.
            if (info.Mask != (valuePos | info.Mask))
                throw new InvalidOperationException($"BitUtil.Calculate, invalid value, value is over range on bit mask, value : {value}, info length : {info.Length}");

            // ExcludeMask clears the old field before the new bits are ORed in, leaving all other
            // bits of source as they were.
            return (source & info.ExcludeMask) | valuePos;
        }

        public static long Extract(BitFieldInt64Info info, long source)
        {
            return (long)((ulong)(source & info.Mask) >> info.Offset);
        }

        public static long Apply(BitFieldInt64Info info, long source, long value)
        {
            long valuePos = value << info.Offset;
            if (info.Mask != (valuePos | info.Mask))
                throw new InvalidOperationException($"BitUtil.Calculate, invalid value, value is over range on bit mask, value : {value}, info length : {info.Length}");

            return (source & info.ExcludeMask) | valuePos;
        }

        public static int MakeInt32MaskFiled(int offsetBit, int length)
        {
            // Offsets up to 31 are accepted; the length check below then limits the field to the
            // bits left above the offset, e.g. offset 28 allows a length of at most 4.
            if (MAX_UINT32_SHIFT_COUNT < offsetBit) throw new ArgumentException($"MakeInt32MaskFiled, invalid offset : {offsetBit}");
            int restBits = MAX_UINT32_MASK_LENGHT - offsetBit;
            if (length > restBits)
            {
                throw new ArgumentException($"MakeInt32MaskFiled, invalid offse and length(not enought field), offset : {offsetBit}, length");
            }
            int Unit = MakeInt32MaskUnit(length);
            // Example: offset 4, length 3 gives unit 0b111 and mask 0x70; length 32 at offset 0
            // gives -1, with every bit set.
            return Unit << offsetBit;
        }

        public static long MakeInt64MaskFiled(int offsetBit, int length)
        {
            if (MAX_UINT64_SHIFT_COUNT < offsetBit) throw new ArgumentException($"MakeInt64MaskFiled, invalid offset : {offsetBit}");
            int restBits = MAX_UINT64_MASK_LENGHT - offsetBit;
            if (length > restBits)
            {
                throw new ArgumentException($"MakeInt64MaskFiled, invalid offse and length(not enought field), offset : {offsetBit}, length");
            }
            long Unit = MakeInt64MaskUnit(length);
            return Unit << offsetBit;
        }

        public static int MakeInt32ExcludeMaskFiled(int offsetBit, int length)
        {
            int mask = MakeInt32MaskFiled(offsetBit, length);
            return ~mask;
        }

        public static long MakeInt64ExcludeMaskFiled(int offsetBit, int length)
        {
            long mask = MakeInt64MaskFiled(offsetBit, length);
            return ~mask;
        }

        public static int MakeInt32MaskUnit(int length)
        {
            if (MAX_UINT32_MASK_LENGHT < length) throw new ArgumentException($"MakeInt32MaskUnit, invalid length : {length}");
            int mask = 0;
            // Sets the low length bits one at a time; length 0 returns 0.
            for(int index = 0; index < length; ++index) mask |= (1 << index);
            return mask;
        }

        public static long MakeInt64MaskUnit(int length)
        {
            if (MAX_UINT64_MASK_LENGHT < length) throw new ArgumentException($"MakeInt64MaskUnit, invalid length : {length}");
            long mask = 0L;
            for (int index = 0; index < length; ++index) mask |= (1L << index);
            return mask;
        }

        public class BitField32ListElementAccessorBase
        {
            /// <summary>
            /// Copy of list[listOffset] taken at construction and refreshed only by Apply, so Value
            /// does not see writes made to the list by other code.
            /// </summary>
            int bifFieldCache = 0;
            int listOffset = 0;
            List<int> list = null;

            public BitField32ListElementAccessorBase(List<int> list, int listOffset)
            {
                this.list = list;
                this.listOffset = listOffset;
                this.bifFieldCache = list[listOffset];
            }

            /// <summary>
            /// Writes the whole packed value to the list and the cache together, keeping the two
            /// equal.
            /// </summary>
            public void Apply(int value)
            {
                this.list[this.listOffset] = value;
                this.bifFieldCache = value;
            }

            public int Value => this.bifFieldCache;

        }
        public class BitField64ListElementAccessorBase
        {
            /// <summary>
            /// Same caching rule as the 32-bit accessor: Value reflects only the constructor read
            /// and later Apply calls.
            /// </summary>
            long bifFieldCache = 0;
            int listOffset = 0;
            List<long> list = null;

            public BitField64ListElementAccessorBase(List<long> list, int listOffset)
            {
                this.list = list;
                this.listOffset = listOffset;
                this.bifFieldCache = list[listOffset];
            }

            public void Apply(long value)
            {
                this.list[this.listOffset] = value;
                this.bifFieldCache = value;
            }

            public long Value => this.bifFieldCache;
        }
    }
}
