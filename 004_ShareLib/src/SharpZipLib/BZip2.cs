/*
 * Adds BZip2 compression on top of a pluggable data serializer. SerializerSharpZip encodes a value
 * with the serializer into a scratch MemoryStream, rewinds it and compresses it into the output,
 * and reverses these steps on read. DataSerializerSharpZip exposes the same pipeline through
 * IDataSerializer, so compressed payloads can replace plain ones. SharpZip does the same for
 * strings, going UTF-8, then BZip2, then Base64, so the result is printable text.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ProtoBuf;

using ShareLib.Network.Packet;

namespace ShareLib.SharpZipLib
{
    public class DataSerializerSharpZip : IDataSerializer
    {
        /// <summary>
        /// All real encoding is delegated to this inner serializer; this class only adds the
        /// compression layer.
        /// </summary>
        readonly IDataSerializer dataSerializer;

        public DataSerializerSharpZip(IDataSerializer dataSerializer)
        {
            this.dataSerializer = dataSerializer;
        }

        public bool IsSerializable<DATA_TYPE>()
        {
            return dataSerializer.IsSerializable<DATA_TYPE>();
        }

        public void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            // Compressed bytes are appended at the stream's current position, and the stream is
            // left open because the helper passes false for stream ownership.
            SerializerSharpZip.GenericToByteZip<DATA_TYPE>(stream, dataSerializer, data);
        }

        public DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream)
        {
            // Decompression starts at the stream's current position, so the caller must position
            // it at the start of the compressed payload.
            return SerializerSharpZip.ByteZipGeneric<DATA_TYPE>(dataSerializer, stream);
        }

        public void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            data = SerializerSharpZip.ByteZipGeneric<DATA_TYPE>(dataSerializer, stream);
        }
    }

    public class SerializerSharpZip
    {
        readonly IDataSerializer protobuf;

        public SerializerSharpZip(IDataSerializer protobuf)
        {
            this.protobuf = protobuf;
        }

        // 개별 객체
        // formatter로 바이트 배열로 전환
        public byte[] ObjectToByteZip<T>(object obj)
        {
            MemoryStream ms = new MemoryStream();
            MemoryStream zipMs = new MemoryStream();

            protobuf.Serialize(ms, ref obj);

            // The scratch stream is rewound so the compressor reads the serialized bytes from the
            // start rather than from the end left by Serialize.
            ms.Position = 0;
            BZip2.Compress(ms, zipMs, false, 3);

            return (zipMs.ToArray());
        }

        // 리스트 데이터
        public byte[] ListToByteZip<T>(System.Collections.Generic.List<T> list)
        {
            MemoryStream ms = new MemoryStream();
            MemoryStream zipMs = new MemoryStream();

            protobuf.Serialize(ms, ref list);

            ms.Position = 0;

            BZip2.Compress(ms, zipMs, false, 3);

            return (zipMs.ToArray());
        }

        // 바이트 배열로 된 리스트 데이터를 리스트로 바꾸고 리턴
        public System.Collections.Generic.List<T> ByteZipToList<T>(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            MemoryStream zipMs = new MemoryStream();

            BZip2.Decompress(ms, zipMs, false);

            zipMs.Position = 0;

            // This reads with protobuf-net's static Serializer directly, so the list bytes must be
            // protobuf-encoded whatever serializer the instance was built with.
            System.Collections.Generic.List<T> list = Serializer.Deserialize<System.Collections.Generic.List<T>>(zipMs);

            return (list);
        }

        // 바이트 배열로 된 개별 객체를 object로 바꿔서 리턴
        public object ByteZipObject<T>(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            MemoryStream zipMs = new MemoryStream();

            BZip2.Decompress(ms, zipMs, false);

            zipMs.Position = 0;

            return protobuf.Deserialize<T>(zipMs);
        }

        public byte[] GenericToByteZip<T>(T generic)
        {
            using(MemoryStream orignMS = new MemoryStream())
            {
                GenericToByteZip<T>(orignMS, protobuf, generic);
                // ToArray copies the compressed bytes out before the using block disposes the
                // stream.
                return orignMS.ToArray();
            }
        }

        public T ByteZipGeneric<T>(byte[] bytes)
        {
            using(var orignMS = new MemoryStream(bytes))
            {
                return ByteZipGeneric<T>(protobuf, orignMS);                    
            }
        }

        public static void GenericToByteZip<T>(MemoryStream stream, IDataSerializer serializer, T generic)
        {
            using (MemoryStream orignMS = new MemoryStream())
            {
                serializer.Serialize(orignMS, ref generic);

                orignMS.Position = 0;
                BZip2.Compress(orignMS, stream, false, 3);
            }
        }

        public static T ByteZipGeneric<T>(IDataSerializer serializer, MemoryStream stream)
        {
            using(MemoryStream orignMS = new MemoryStream())
            {
                BZip2.Decompress(stream, orignMS, false);
                // The decompressed stream is rewound so the serializer reads from its first byte.
                orignMS.Position = 0;

                return serializer.Deserialize<T>(orignMS);                    
            }
        }
    }

    public static class SharpZip
    {
        public static string StringToStringZip(string str)
        {
            string result = string.Empty;

            using (MemoryStream orignMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str)))
            {
                using (MemoryStream zipMs = new MemoryStream())
                {
                    // Passing true lets the compressor close both streams when done; ToArray still
                    // works on a closed MemoryStream, so the bytes are read afterwards.
                    BZip2.Compress(orignMS, zipMs, true, 3);

                    byte[] zipedBytes = zipMs.ToArray();

                    result = Convert.ToBase64String(zipedBytes);
                }
            }

            return result;
        }

        public static string StringZipToString(string str)
        {
            byte[] bytes = Convert.FromBase64String(str);

            string result = string.Empty;

            using (MemoryStream orignMS = new MemoryStream(bytes))
            {
                using (MemoryStream zipMs = new MemoryStream())
                {
                    BZip2.Decompress(orignMS, zipMs, true);
                    result = System.Text.Encoding.UTF8.GetString(zipMs.ToArray());
                }
            }

            return result;
        }
    }
}
