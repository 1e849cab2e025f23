/*
 * Treats a slice of a caller-owned byte array, from startIndex for length bytes, as an append-only
 * buffer with a write position. Write appends into the free tail, and GetReadStreamOnWrited
 * exposes the written prefix without copying. Remove discards bytes from the front by shifting the
 * rest down.
 */
using System;
using System.IO;

namespace ShareLib.MemoryUtil
{
    public sealed class MemoryWrapper : IMemoryWrapper
    {
        readonly byte[] m_Array;
        readonly int m_StartIndex;
        readonly int m_Length;

        int m_Position;

        public MemoryWrapper(byte[] array, int startIndex, int length)
        {
            m_Array = array;
            m_StartIndex = startIndex;
            m_Length = length;

            m_Position = 0;
        }

        public int Position { get { return m_Position; } }

        public void Write(byte[] buffer, int startIndex, int length)
        {
            // Checked up front so a too-long write fails with this message before any byte is
            // copied.
            if (GetLeftLength() < length) throw new InvalidOperationException("MemoryWrapper.Write, not enough left memory");

            using (MemoryStream writeStream = new MemoryStream(m_Array, (m_StartIndex + m_Position), GetLeftLength()))
            {
                writeStream.Write(buffer, startIndex, length);
                m_Position += (int)writeStream.Position;
            }
        }

        public MemoryStream GetReadStreamOnWrited()
        {
            // The stream wraps the shared array, so later writes or removals change what it sees.
            return new MemoryStream(m_Array, m_StartIndex, m_Position);
        }

        public int GetCapacity()
        {
            return m_Length;
        }

        public int GetLeftLength()
        {
            return m_Length - m_Position;
        }

        public void RemoveAll()
        {
            Remove(-1);
        }

        /// <summary>
        /// A negative length means everything written. Example: with position 10, Remove(4) copies
        /// slice bytes 4..9 to 0..5, sets position to 6 and zeroes slice bytes 6..9.
        /// </summary>
        public void Remove(int length)
        {
            if(0 > length) 
            {
                length = m_Position;
            }

            if (m_Position < length)
            {
                throw new ArgumentException("MemoryWrapper.Remove, over length than writed memory size");
            }

            // 포지션을 설정하기 전에 이전 포지션 저장
            int backupOldPosition = m_Position;

            // 포지션을 설정
            m_Position = m_Position - length;

            // 근데 이 Remove의 length이 포지션의 최대값과 같다면?
            // 블록카피에서 복사할 대상이 없다.

            if (0 < m_Position)
            {
                // 버퍼 공간을 당기기
                Buffer.BlockCopy(m_Array, (m_StartIndex + length), m_Array, m_StartIndex, m_Position);
            }

            // 정리후
            int oldPosWithStartIndex = backupOldPosition + m_StartIndex;

            // 이전 메모리 영역을 모두 0으로 초기화
            for (int index = m_Position + m_StartIndex; index < oldPosWithStartIndex; index++)
            {
                m_Array[index] = 0;
            }
        }
    }
}
