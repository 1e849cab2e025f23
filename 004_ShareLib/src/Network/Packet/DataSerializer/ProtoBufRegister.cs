using ProtoBuf.Meta;

namespace ShareLib.Network.Packet.DataSerializer
{
    /// <summary>
    /// 프로토 버퍼 등록 클래스
    /// </summary>
    public class ProtoBufRegister
    {
        /// <summary>
        /// 설계도
        /// </summary>
        private RuntimeTypeModel model;

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public ProtoBufRegister()
        {
            model = TypeModel.Create();
        }

        /// <summary>
        /// 프로토 버퍼에 타입 등록하기
        /// </summary>
        /// <typeparam name="PACKET_TYPE">타입</typeparam>
        public void Regist<PACKET_TYPE>()
        {
            model.Add(typeof(PACKET_TYPE), true);
        }

        /// <summary>
        /// 컴파일 하기
        /// </summary>
        public void Compile(string className, string dllFileName)
        {
            model.Compile(className, dllFileName);
        }

        /// <summary>
        /// 컴파일 하기
        /// </summary>
        public TypeModel Compile()
        {
            return model.Compile();
        }

        /// <summary>
        /// 시리얼라이져 생성
        /// </summary>
        /// <returns></returns>
        public ProtoBufSerializerWithTypeModel CreateSerializer()
        {
            return new ProtoBufSerializerWithTypeModel(model.Compile());
        }
    }
}
