/*
 * Converts a PacketBinaryHeader to and from a MemoryStream or a byte array in a fixed 18-byte
 * little-endian layout: packet size (4), encrypt type (1), encrypt key (1), logic version (4),
 * contents version (4), packet id (4). Packet size comes first so that GetPacketSize can read a
 * packet's length from its first four bytes before the whole header has arrived. On little-endian
 * machines, BitConverter bytes are used as they are. On big-endian machines, private helper
 * overloads reverse each multi-byte value so the wire order stays the same. Every Serialize and
 * Deserialize pair must keep this field order.
 */
using System;
using System.IO;
using System.Text;

namespace ShareLib.Network.Packet.Headers
{
    /// <summary>
    /// 패킷 바이너리 헤더 시리얼라이져
    /// </summary>
    public sealed class PacketBinaryHeaderSerializer : IFixedSizeHeaderSerializer<PacketBinaryHeader>
    {
        /// <summary>
        /// 해더의 바이트 단위 길이
        /// </summary>
        public int HeaderSize => PacketBinaryHeader.HEADER_SIZE;

        /// <summary>
        /// 바이트 배열에서 패킷 사이즈 구하기
        /// </summary>
        /// <param name="buffer">버퍼</param>
        /// <param name="offset">시작 오프셋</param>
        /// <param name="length">버퍼의 유효 길이</param>
        /// <returns>패킷 사이즈</returns>
        public static int GetPacketSize(byte[] buffer, int offset, int length)
        {
            // Fewer than four valid bytes cannot hold the size field. This case returns -1, so
            // callers can tell that not enough data has arrived yet.
            if (4 <= length)
            {
                // offset is a by-value parameter here, so advancing it inside ReadWithBigEndian
                // does not affect the caller.
                if (BitConverter.IsLittleEndian == false)
                {
                    int packetSize = 0;
                    ReadWithBigEndian(buffer, ref offset, ref packetSize);
                    return packetSize;
                }
                else
                {
                    // On a little-endian machine, the bytes are read directly. For example, 12 00
                    // 00 00 gives 18, which is the size of a header with no body.
                    return BitConverter.ToInt32(buffer, offset);
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 패킷 바이너리 해더를 직렬화한다
        /// </summary>
        /// <param name="stream">쓰기 스트림</param>
        /// <param name="header">해더</param>
        public void Serialize(MemoryStream stream, PacketBinaryHeader header)
        {
            // On big-endian machines, each field goes to the overload that matches its type: the
            // int fields are reversed to four little-endian bytes, and the two byte fields are
            // written as they are.
            if (BitConverter.IsLittleEndian == false)
            {
                WriteWithLittleEndian(stream, header.m_PacketSize);
                WriteWithLittleEndian(stream, header.m_EncriptType);
                WriteWithLittleEndian(stream, header.m_EntriptKey);
                WriteWithLittleEndian(stream, header.m_LogicVersion);
                WriteWithLittleEndian(stream, header.m_ContentsVersion);
                WriteWithLittleEndian(stream, header.m_PacketId);
            }
            else
            {
                byte[] temp;

                temp = BitConverter.GetBytes(header.m_PacketSize);
                stream.Write(temp, 0, 4);

                // short to byte
                temp = BitConverter.GetBytes((short)header.m_EncriptType);
                // The short's first byte on a little-endian machine is its low byte, which equals
                // the original byte value, so writing one byte keeps each byte field at one byte.
                // With these, the layout adds up to 4 + 1 + 1 + 4 + 4 + 4 = 18 bytes.
                stream.Write(temp, 0, 1);

                temp = BitConverter.GetBytes((short)header.m_EntriptKey);
                stream.Write(temp, 0, 1);

                temp = BitConverter.GetBytes(header.m_LogicVersion);
                stream.Write(temp, 0, 4);

                temp = BitConverter.GetBytes(header.m_ContentsVersion);
                stream.Write(temp, 0, 4);

                temp = BitConverter.GetBytes(header.m_PacketId);
                stream.Write(temp, 0, 4);
            }
        }

        /// <summary>
        /// 패킷 바이너리 해더를 역직렬화 한다
        /// </summary>
        /// <param name="stream">읽기 스트림</param>
        /// <returns>만들어진 패킷 헤더</returns>
        public PacketBinaryHeader Deserialize(MemoryStream stream)
        {
            // A fresh header is passed to the ref overload, which sets all six fields from the
            // stream.
            PacketBinaryHeader header = new PacketBinaryHeader();
            Deserialize(stream, ref header);
            return header;
        }

        /// <summary>
        /// 패킷 바이너리 해더를 역직렬화 한다
        /// </summary>
        /// <param name="stream">읽기 스트림</param>
        /// <param name="header">패킷 헤더</param>
        public void Deserialize(MemoryStream stream, ref PacketBinaryHeader header)
        {
            // The read order must match the write order in Serialize. Each ReadWithBigEndian call
            // reverses the little-endian bytes into native order.
            if (BitConverter.IsLittleEndian == false)
            {
                ReadWithBigEndian(stream, ref header.m_PacketSize);
                ReadWithBigEndian(stream, ref header.m_EncriptType);
                ReadWithBigEndian(stream, ref header.m_EntriptKey);
                ReadWithBigEndian(stream, ref header.m_LogicVersion);
                ReadWithBigEndian(stream, ref header.m_ContentsVersion);
                ReadWithBigEndian(stream, ref header.m_PacketId);
            }
            else
            {
                // Only four of the eight bytes in temp are used, and the buffer is reused for each
                // int field. At the end of the stream, ReadByte returns -1, which the cast turns
                // into 255.
                byte[] temp = new byte[8];
                stream.Read(temp, 0, 4);
                header.m_PacketSize = BitConverter.ToInt32(temp, 0);
                header.m_EncriptType = (byte)stream.ReadByte();
                header.m_EntriptKey = (byte)stream.ReadByte();

                stream.Read(temp, 0, 4);
                header.m_LogicVersion = BitConverter.ToInt32(temp, 0);
                stream.Read(temp, 0, 4);
                header.m_ContentsVersion = BitConverter.ToInt32(temp, 0);
                stream.Read(temp, 0, 4);
                header.m_PacketId = BitConverter.ToInt32(temp, 0);
            }
        }

        /// <summary>
        /// 패킷 바이너리 해더를 직렬화한다
        /// </summary>
        /// <param name="header">해더</param>
        /// <param name="buffer">버퍼</param>
        /// <param name="startIndex">버퍼 시작 인덱스</param>
        public void Serialize(PacketBinaryHeader header, byte[] buffer, int startIndex)
        {
            // This path fills buffer from startIndex with the same 18-byte layout as the stream
            // Serialize. The caller must make sure buffer has at least startIndex + 18 bytes.
            if (BitConverter.IsLittleEndian == false)
            {
                int offset = startIndex;
                WriteWithLittleEndian(buffer, ref offset, header.m_PacketSize);
                WriteWithLittleEndian(buffer, ref offset, header.m_EncriptType);
                WriteWithLittleEndian(buffer, ref offset, header.m_EntriptKey);
                WriteWithLittleEndian(buffer, ref offset, header.m_LogicVersion);
                WriteWithLittleEndian(buffer, ref offset, header.m_ContentsVersion);
                WriteWithLittleEndian(buffer, ref offset, header.m_PacketId);
            }
            else
            {
                // Offsets advance 4, 1, 1, 4, 4, 4, so the fields start at startIndex + 0, 4, 5,
                // 6, 10 and 14.
                int offset = startIndex;
                byte[] temp = BitConverter.GetBytes(header.m_PacketSize);
                Array.Copy(temp, 0, buffer, offset, 4);
                offset += 4;

                temp = BitConverter.GetBytes((short)header.m_EncriptType);
                Array.Copy(temp, 0, buffer, offset, 1);
                offset += 1;

                temp = BitConverter.GetBytes((short)header.m_EntriptKey);
                Array.Copy(temp, 0, buffer, offset, 1);
                offset += 1;

                temp = BitConverter.GetBytes(header.m_LogicVersion);
                Array.Copy(temp, 0, buffer, offset, 4);
                offset += 4;

                temp = BitConverter.GetBytes(header.m_ContentsVersion);
                Array.Copy(temp, 0, buffer, offset, 4);
                offset += 4;

                temp = BitConverter.GetBytes(header.m_PacketId);
                Array.Copy(temp, 0, buffer, offset, 4);
                offset += 4;
            }
        }

        /// <summary>
        /// 패킷 바이너리 해더를 역직렬화한다
        /// </summary>
        /// <param name="buffer">버퍼</param>
        /// <param name="startIndex">버퍼 시작 인덱스</param>
        /// <returns>해더</returns>
        public PacketBinaryHeader Deserialize(byte[] buffer, int startIndex)
        {
            // The result depends only on the 18 bytes starting at startIndex; every field of the
            // new header is overwritten.
            PacketBinaryHeader header = new PacketBinaryHeader();
            Deserialize(ref header, buffer, startIndex);
            return header;
        }

        /// <summary>
        /// 패킷 바이너리 해더를 역직렬화한다
        /// </summary>
        /// <param name="header">해더</param>
        /// <param name="buffer">버퍼</param>
        /// <param name="startIndex">버퍼 시작 인덱스</param>
        public void Deserialize(ref PacketBinaryHeader header, byte[] buffer, int startIndex)
        {
            // offset is shared by ref across the helper calls, so each field starts where the
            // previous one ended.
            if (BitConverter.IsLittleEndian == false)
            {
                int offset = startIndex;
                ReadWithBigEndian(buffer, ref offset, ref header.m_PacketSize);
                ReadWithBigEndian(buffer, ref offset, ref header.m_EncriptType);
                ReadWithBigEndian(buffer, ref offset, ref header.m_EntriptKey);
                ReadWithBigEndian(buffer, ref offset, ref header.m_LogicVersion);
                ReadWithBigEndian(buffer, ref offset, ref header.m_ContentsVersion);
                ReadWithBigEndian(buffer, ref offset, ref header.m_PacketId);
            }
            else
            {
                // ToInt32 reads four bytes at offset directly in native order; the single-byte
                // fields are taken straight from buffer.
                int offset = startIndex;
                header.m_PacketSize = BitConverter.ToInt32(buffer, offset);
                offset += 4;

                header.m_EncriptType = buffer[offset];
                offset += 1;
                header.m_EntriptKey = buffer[offset];
                offset += 1;

                header.m_LogicVersion = BitConverter.ToInt32(buffer, offset);
                offset += 4;

                header.m_ContentsVersion = BitConverter.ToInt32(buffer, offset);
                offset += 4;

                header.m_PacketId = BitConverter.ToInt32(buffer, offset);
                offset += 4;
            }
        }

        /// <summary>
        /// GetBytes returns native big-endian bytes on this path, and reversing them puts the least
        /// significant byte first. For example, 18 becomes 12 00 00 00.
        /// </summary>
        private static void WriteWithLittleEndian(byte[] buffer, ref int offset, int value)
        {
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp);
            Array.Copy(temp, 0, buffer, offset, 4);
            offset += 4;
        }

        private static void WriteWithLittleEndian(byte[] buffer, ref int offset, short value)
        {
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp);
            Array.Copy(temp, 0, buffer, offset, 2);
            offset += 2;
        }

        /// <summary>
        /// A byte has no byte order to change, so it is stored and the offset moves by one.
        /// </summary>
        private static void WriteWithLittleEndian(byte[] buffer, ref int offset, byte value)
        {
            buffer[offset] = value;
            offset += 1;
        }

        private static void WriteWithLittleEndian(MemoryStream stream, int value)
        {
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp);
            stream.Write(temp, 0, 4);
        }

        private static void WriteWithLittleEndian(MemoryStream stream, short value)
        {
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp);
            stream.Write(temp, 0, 2);
        }

        private static void WriteWithLittleEndian(MemoryStream stream, byte value)
        {
            stream.WriteByte(value);
        }

        /// <summary>
        /// The bytes are copied into temp before being reversed so that the caller's buffer is left
        /// unchanged. For example, 12 00 00 00 reverses to 00 00 00 12, which ToInt32 on a
        /// big-endian machine reads as 18.
        /// </summary>
        private static void ReadWithBigEndian(byte[] buffer, ref int offset, ref int value)
        {
            byte[] temp = new byte[4];
            Array.Copy(buffer, offset, temp, 0, 4);
            Array.Reverse(temp);
            value = BitConverter.ToInt32(temp, 0);
            offset += 4;
        }

        private static void ReadWithBigEndian(byte[] buffer, ref int offset, ref short value)
        {
            byte[] temp = new byte[2];
            Array.Copy(buffer, offset, temp, 0, 2);
            Array.Reverse(temp);
            value = BitConverter.ToInt16(temp, 0);
            offset += 2;
        }

        private static void ReadWithBigEndian(byte[] buffer, ref int offset, ref byte value)
        {
            value = buffer[offset];
            offset += 1;
        }

        /// <summary>
        /// The stream position advances past the four bytes read, so the next call reads the next
        /// field.
        /// </summary>
        private static void ReadWithBigEndian(MemoryStream stream, ref int value)
        {
            byte[] temp = new byte[4];
            stream.Read(temp, 0, 4);
            Array.Reverse(temp);
            value = BitConverter.ToInt32(temp, 0);
        }

        private static void ReadWithBigEndian(MemoryStream stream, ref short value)
        {
            byte[] temp = new byte[2];
            stream.Read(temp, 0, 2);
            Array.Reverse(temp);
            value = BitConverter.ToInt16(temp, 0);
        }

        /// <summary>
        /// At the end of the stream, ReadByte returns -1, which the cast stores as 255.
        /// </summary>
        private static void ReadWithBigEndian(MemoryStream stream, ref byte value)
        {
            value = (byte)stream.ReadByte();
        }
    }
}
