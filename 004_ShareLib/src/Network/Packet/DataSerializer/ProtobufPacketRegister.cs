namespace ShareLib.Network.Packet.DataSerializer
{
    /// <summary>
    /// 프로토 버퍼 패킷 데이터 등록 클래스
    /// </summary>
    public sealed class ProtobufPacketRegister : IPacketRegister
    {
        /// <summary>
        /// 프로토 버퍼 설계도
        /// </summary>
        private ProtoBufRegister register;

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public ProtobufPacketRegister()
        {
            register = new ProtoBufRegister();
        }

        /// <summary>
        /// 패킷 데이터 등록하기 (등록된 패킷은 serializable로 인식)
        /// </summary>
        /// <typeparam name="PACKET_TYPE">패킷 타입</typeparam>
        public void Regist<PACKET_TYPE>() where PACKET_TYPE : IPacketData, new()
        {
            register.Regist<PACKET_TYPE>();
        }

        /// <summary>
        /// 프로토 버퍼 컴파일 하기
        /// </summary>
        public void Compile(string className, string dllFileName)
        {
            register.Compile(className, dllFileName);
        }

        /// <summary>
        /// 프로토 버퍼 컴파일 하기
        /// </summary>
        public ProtoBuf.Meta.TypeModel Compile()
        {
            return register.Compile();
        }

        /// <summary>
        /// 패킷 데이터 시리얼라이져 만들기
        /// 프로토 버퍼 + 프로토 버퍼 설계도
        /// </summary>
        /// <returns>프로토 버퍼 패킷 데이터 시리얼라이져</returns>
        public ProtoBufSerializerWithTypeModel CreateSerializer()
        {
            return register.CreateSerializer();
        }
    }
}
