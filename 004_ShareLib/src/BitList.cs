/*
 * Stores a bit array as a list of longs, each chunk holding ChunkSize (60) bits. A field index
 * maps to a chunk by integer division and to a bit within that chunk by remainder. The static
 * methods do this on any List<long>, and the instance members forward to them with BitChunkList.
 */
using System.Collections.Generic;

/// <summary>
/// 속도 문제로 예외 검증 코드 삭제 (의도가 맞지 않는 인덱스로 셋팅 하지 말것)
/// </summary>
namespace ShareLib
{
    public class BitList
    {
        /// <summary>
        /// 64 minus 4, so only the low 60 bits of each long are used; for non-negative indices the
        /// sign bit is never set.
        /// </summary>
        public const int ChunkSize = sizeof(long) * 8 - 4;

        public List<long> BitChunkList;

        public BitList(int maxField)
        {
            // Example: maxField 130 gives 130 / 60 = 2 with remainder 10, so 3 zeroed chunks and a
            // capacity of 180 bits.
            int chunkMaxCount = CalculateChunkCount(maxField);
            this.BitChunkList = new List<long>(chunkMaxCount);
            for(int index = 0; index < chunkMaxCount; ++index)
            {
                this.BitChunkList.Add(0L);
            }
        }

        public BitList(List<long> chunkList)
        {
            // Keeps the caller's list, not a copy, so bit changes made here show up in that list
            // and vice versa.
            BitChunkList = chunkList;
        }

        public bool this[int index]
        {
            get
            {
                return IsEnable(index);
            }
            set
            {
                if (value)
                {
                    SetEnable(index);
                }
                else
                {
                    SetDisable(index);
                }
            }
        }

        public void SetEnable(int index)
        {
            SetEnable(BitChunkList, index);
        }

        public void SetDisable(int index)
        {
            SetDisable(BitChunkList, index);
        }

        public bool IsEnable(int index)
        {
            return IsEnable(BitChunkList, index);
        }

        public int GetMaxFieldCount()
        {
            return BitChunkList.Count * ChunkSize;
        }

        public static int CalculateChunkCount(int maxField)
        {
            int chunkCount = maxField / ChunkSize;
            if( 0 < maxField % ChunkSize)
            {
                ++chunkCount;
            }
            return chunkCount;
        }

        static int CalculateChunkIndex(int index)
        {
            return index / ChunkSize;
        }

        static long CalculateField(int index)
        {
            // Example: index 125 lands in chunk 125 / 60 = 2 at bit 125 % 60 = 5.
            int localFieldIndex = index % ChunkSize;
            return 1L << localFieldIndex;
        }

        public static bool IsEnable(List<long> chunkList, int index)
        {
            int chunkListIndex = CalculateChunkIndex(index);
            long flag = CalculateField(index);
            if (flag == (chunkList[chunkListIndex] & flag)) return true;
            else return false;
        }

        public static void SetEnable(List<long> chunkList, int index)
        {
            int chunkListIndex = CalculateChunkIndex(index);
            long flag = CalculateField(index);
            chunkList[chunkListIndex] = (chunkList[chunkListIndex] | flag);
        }

        public static void SetDisable(List<long> chunkList, int index)
        {
            int chunkListIndex = CalculateChunkIndex(index);
            long flag = CalculateField(index);
            // Clears by XOR only when the bit is already set, so disabling a clear bit leaves the
            // chunk unchanged.
            if (flag == (chunkList[chunkListIndex] & flag)) chunkList[chunkListIndex] = (chunkList[chunkListIndex] ^ flag);
        }

        public static int GetMaxFieldCount(List<long> chunkList)
        {
            int chunkCount = chunkList.Count;
            return chunkCount * ChunkSize;
        }
    }
}
