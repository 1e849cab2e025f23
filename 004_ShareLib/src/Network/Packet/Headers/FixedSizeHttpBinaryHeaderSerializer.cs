/*
 * Writes and reads a fixed-size header of four fields (encriptType, entriptKey, logicVersion,
 * contentsVersion) to and from a MemoryStream or a byte array at a given index. The byte order on
 * the wire is little-endian on every machine. On a little-endian machine, BitConverter bytes are
 * copied directly. On a big-endian machine, the private WriteWithLittleEndian and
 * ReadWithBigEndian overloads reverse each multi-byte value. Serialize and Deserialize must keep
 * the same field order, because nothing in the data marks where a field starts.
 */
using System;
using System.IO;
using System.Text;

namespace ShareLib.Network.Packet.Headers
{
    /// <summary>
    /// 고정 길이 바이트 순서 해더를 직렬화 하는 클래스
    /// </summary>
    public class FixedSizeHttpBinaryHeaderSerializer : IHeaderSerializer<FixedSizeHttpBinaryHeader>
    {
        /// <summary>
        /// 해더의 바이트 단위 길이
        /// </summary>
        public int HeaderSize => FixedSizeHttpBinaryHeader.HEADER_SIZE;

        /// <summary>
        /// 바이트 순서 해더를 직렬화한다
        /// </summary>
        /// <param name="stream">쓰기 스트림</param>
        /// <param name="header">해더</param>
        public void Serialize(MemoryStream stream, FixedSizeHttpBinaryHeader header)
        {
            // This branch runs on big-endian machines. Each field goes to the
            // WriteWithLittleEndian overload that matches its declared type, and that overload
            // reverses the bytes so the stream still receives little-endian data.
            if (BitConverter.IsLittleEndian == false)
            {
                WriteWithLittleEndian(stream, header.encriptType);
                WriteWithLittleEndian(stream, header.entriptKey);
                WriteWithLittleEndian(stream, header.logicVersion);
                WriteWithLittleEndian(stream, header.contentsVersion);
            }
            else
            {
                byte[] temp;

                // short to byte
                temp = BitConverter.GetBytes((short) header.encriptType);
                // On a little-endian machine, the first byte from GetBytes of the short is its low
                // byte, so writing one byte stores the original byte value. For example, a value
                // of 7 gives the bytes 07 00, and only 07 is written.
                stream.Write(temp, 0, 1);

                temp = BitConverter.GetBytes((short) header.entriptKey);
                stream.Write(temp, 0, 1);

                // The int cast selects the four-byte GetBytes overload. This branch lays out 1 + 1
                // + 4 + 4 = 10 bytes in total.
                temp = BitConverter.GetBytes((int) header.logicVersion);
                stream.Write(temp, 0, 4);

                temp = BitConverter.GetBytes((int) header.contentsVersion);
                stream.Write(temp, 0, 4);
            }
        }

        /// <summary>
        /// 바이트 순서 해더를 역직렬화 한다
        /// </summary>
        /// <param name="stream">읽기 스트림</param>
        /// <returns>만들어진 해더</returns>
        public FixedSizeHttpBinaryHeader Deserialize(MemoryStream stream)
        {
            // The new header is filled in place by the ref overload, which holds the byte-order
            // logic for streams.
            FixedSizeHttpBinaryHeader header = new FixedSizeHttpBinaryHeader();
            Deserialize(stream, ref header);
            return header;
        }

        /// <summary>
        /// 바이트 순서 해더를 역직렬화 한다
        /// </summary>
        /// <param name="stream">읽기 스트림</param>
        /// <param name="header">해더</param>
        public void Deserialize(MemoryStream stream, ref FixedSizeHttpBinaryHeader header)
        {
            // On big-endian machines, each ReadWithBigEndian overload reverses the little-endian
            // bytes from the stream into native order before converting them. The overload is
            // chosen by the declared type of each header field.
            if (BitConverter.IsLittleEndian == false)
            {
                ReadWithBigEndian(stream, ref header.encriptType);
                ReadWithBigEndian(stream, ref header.entriptKey);
                ReadWithBigEndian(stream, ref header.logicVersion);
                ReadWithBigEndian(stream, ref header.contentsVersion);
            }
            else
            {
                // Only the first four bytes of temp are used, and the buffer is reused for both
                // version fields. At the end of the stream, ReadByte returns -1, which the byte
                // cast turns into 255.
                byte[] temp = new byte[8];
                header.encriptType = (byte) stream.ReadByte();
                header.entriptKey = (byte) stream.ReadByte();

                stream.Read(temp, 0, 4);
                header.logicVersion = BitConverter.ToInt32(temp, 0);
                stream.Read(temp, 0, 4);
                header.contentsVersion = BitConverter.ToInt32(temp, 0);
            }
        }

        /// <summary>
        /// 바이트 순서 해더를 직렬화한다
        /// </summary>
        /// <param name="header">해더</param>
        /// <param name="buffer">버퍼</param>
        /// <param name="startIndex">버퍼 시작 인덱스</param>
        public void Serialize(FixedSizeHttpBinaryHeader header, byte[] buffer, int startIndex)
        {
            // This buffer overload uses the same field order and byte order as the stream
            // Serialize, but it writes into buffer at startIndex and advances a local offset past
            // each field. The caller must provide room for every field from startIndex onward.
            if (BitConverter.IsLittleEndian == false)
            {
                int offset = startIndex;
                WriteWithLittleEndian(buffer, ref offset, header.encriptType);
                WriteWithLittleEndian(buffer, ref offset, header.entriptKey);
                WriteWithLittleEndian(buffer, ref offset, header.logicVersion);
                WriteWithLittleEndian(buffer, ref offset, header.contentsVersion);
            }
            else
            {
                // Offsets advance 1, 1, 4, 4, so the fields start at startIndex + 0, + 1, + 2 and
                // + 6.
                int offset = startIndex;
                byte[] temp = BitConverter.GetBytes((short) header.encriptType);
                Array.Copy(temp, 0, buffer, offset, 1);
                offset += 1;

                temp = BitConverter.GetBytes((short) header.entriptKey);
                Array.Copy(temp, 0, buffer, offset, 1);
                offset += 1;

                temp = BitConverter.GetBytes((int) header.logicVersion);
                Array.Copy(temp, 0, buffer, offset, 4);
                offset += 4;

                temp = BitConverter.GetBytes((int) header.contentsVersion);
                Array.Copy(temp, 0, buffer, offset, 4);
                offset += 4;
            }
        }

        /// <summary>
        /// 바이트 순서 해더를 역직렬화한다
        /// </summary>
        /// <param name="buffer">버퍼</param>
        /// <param name="startIndex">버퍼 시작 인덱스</param>
        /// <returns>해더</returns>
        public FixedSizeHttpBinaryHeader Deserialize(byte[] buffer, int startIndex)
        {
            FixedSizeHttpBinaryHeader header = new FixedSizeHttpBinaryHeader();
            Deserialize(ref header, buffer, startIndex);
            return header;
        }

        /// <summary>
        /// 바이트 순서 해더를 역직렬화한다
        /// </summary>
        /// <param name="header">해더</param>
        /// <param name="buffer">버퍼</param>
        /// <param name="startIndex">버퍼 시작 인덱스</param>
        public void Deserialize(ref FixedSizeHttpBinaryHeader header, byte[] buffer, int startIndex)
        {
            // On big-endian machines, offset is passed by ref so that each ReadWithBigEndian call
            // moves it past the bytes it consumed before the next field is read.
            if (BitConverter.IsLittleEndian == false)
            {
                int offset = startIndex;
                ReadWithBigEndian(buffer, ref offset, ref header.encriptType);
                ReadWithBigEndian(buffer, ref offset, ref header.entriptKey);
                ReadWithBigEndian(buffer, ref offset, ref header.logicVersion);
                ReadWithBigEndian(buffer, ref offset, ref header.contentsVersion);
            }
            else
            {
                int offset = startIndex;
                // Single bytes need no reordering, and ToInt32 reads the next four bytes at offset
                // directly in native little-endian order.
                header.encriptType = buffer[offset];
                offset += 1;
                header.entriptKey = buffer[offset];
                offset += 1;

                header.logicVersion = BitConverter.ToInt32(buffer, offset);
                offset += 4;

                header.contentsVersion = BitConverter.ToInt32(buffer, offset);
                offset += 4;
            }
        }

        /// <summary>
        /// GetBytes returns native big-endian bytes on this path, and reversing them puts the least
        /// significant byte first. For example, 1 is written as 01 00 00 00.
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
        /// A single byte has no order to change, so only the offset moves.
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
        /// The value is copied out of buffer before being reversed so that buffer itself is not
        /// changed. For example, the bytes 01 00 00 00 reverse to 00 00 00 01, which ToInt32 reads
        /// as 1 on a big-endian machine.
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
        /// The stream position advances by the bytes read, so successive calls read consecutive
        /// fields.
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
            value = (byte) stream.ReadByte();
        }
    }
}
