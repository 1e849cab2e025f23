using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;

namespace ShareLib.Network.Packet.DataSerializer
{
    /// <summary>
    /// 프로토 버퍼 직렬화 처리자
    /// </summary>
    public sealed class ProtoBufSerializerWithTypeModel : IProtoBufSerializer, IDataSerializer
    {
        /// <summary>
        /// 프로토 버퍼 인식기
        /// </summary>
        private TypeModel protoBufTypeModel;
        
        /// <summary>
        /// 해당 오브젝트를 직렬화할 수 있는지 확인하는 함수
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <returns>직렬화 가능 여부</returns>
        public bool IsSerializable<DATA_TYPE>()
        {
            return protoBufTypeModel.CanSerialize(typeof(DATA_TYPE));
        }

        /// <summary>
        /// 기본 생성자
        /// </summary>
        /// <param name="protoBufTypeModel">프로토 버퍼 인식기</param>
        public ProtoBufSerializerWithTypeModel(TypeModel protoBufTypeModel)
        {
            this.protoBufTypeModel = protoBufTypeModel;
        }

        /// <summary>
        /// 오브젝트 직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">저장 스트림</param>
        /// <param name="data">오브젝트</param>
        /// <exception cref="System.Runtime.Serialization.SerializationException">직렬화 할 수 없다면 예외 발생</exception>
        public void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            protoBufTypeModel.Serialize(stream, data);
        }

        /// <summary>
        /// 오브젝트 역직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">읽기 스트림</param>
        /// <returns>역직렬화된 데이터</returns>
        /// <exception cref="System.Runtime.Serialization.SerializationException">역 직렬화 할 수 없다면 예외 발생</exception>
        public DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream)
        {
            return (DATA_TYPE) protoBufTypeModel.Deserialize(stream, null, typeof(DATA_TYPE));
        }

        /// <summary>
        /// 오브젝트 역직렬화 하기
        /// </summary>
        /// <typeparam name="DATA_TYPE">오브젝트 타입</typeparam>
        /// <param name="stream">읽기 스트림</param>
        /// <param name="data">오브젝트</param>
        /// <exception cref="System.Runtime.Serialization.SerializationException">역 직렬화 할 수 없다면 예외 발생</exception>
        public void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            data = (DATA_TYPE) protoBufTypeModel.Deserialize(stream, data, typeof(DATA_TYPE));
        }
    }
}
