using ProtoBuf;
using System.IO;

namespace ShareLib.Network.Packet.DataSerializer
{
    /// <summary>
    /// 프로토 버퍼 직렬화 처리자
    /// </summary>
    public sealed class ProtoBufSerializer : IProtoBufSerializer, IDataSerializer
    {
        /// <summary>
        /// 해당 오브젝트를 직렬화할 수 있는지 확인하는 함수
        /// (아무 데이터나 다 직렬화 가능)
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <returns>항상 true</returns>
        public bool IsSerializable<DATA_TYPE>()
        {
            return true;
        }

        /// <summary>
        /// 오브젝트 직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">저장 스트림</param>
        /// <param name="data">오브젝트</param>
        public void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            Serializer.Serialize(stream, data);
        }

        /// <summary>
        /// 오브젝트 역직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">읽기 스트림</param>
        /// <returns>역직렬화된 데이터</returns>
        public DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream)
        {
            return Serializer.Deserialize<DATA_TYPE>(stream);
        }

        /// <summary>
        /// 오브젝트 역직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">읽기 스트림</param>
        /// <param name="data">오브젝트</param>
        public void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            data = Serializer.Deserialize<DATA_TYPE>(stream);
        }

        /// <summary>
        /// 오브젝트 직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">저장 스트림</param>
        /// <param name="data">오브젝트</param>
        public static void StaticSerialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            Serializer.Serialize(stream, data);
        }

        /// <summary>
        /// 오브젝트 역직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">읽기 스트림</param>
        /// <returns>역직렬화된 데이터</returns>
        public static DATA_TYPE StaticDeserialize<DATA_TYPE>(MemoryStream stream)
        {
            return Serializer.Deserialize<DATA_TYPE>(stream);
        }

        /// <summary>
        /// 오브젝트 역직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">읽기 스트림</param>
        /// <param name="data">오브젝트</param>
        public static void StaticDeserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            data = Serializer.Deserialize<DATA_TYPE>(stream);
        }
    }
}
