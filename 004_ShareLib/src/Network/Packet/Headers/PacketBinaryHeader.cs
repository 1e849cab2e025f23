namespace ShareLib.Network.Packet.Headers
{
    /// <summary>
    /// 패킷 바이너리 해더
    /// </summary>
    public sealed class PacketBinaryHeader : IFixedSizeHeader, IPacketSizeHeader, IPacketIdHeader, IEncriptHeader, IVersionHeader, IBaseHeader<PacketBinaryHeader>
    {
        /// <summary>
        /// 패킷 아이디 접근자 (getter)
        /// </summary>
        public int PacketID => m_PacketId;

        /// <summary>
        /// 패킷 사이즈 접근자
        /// </summary>
        public int PacketSize
        {
            get => m_PacketSize;
            set => m_PacketSize = value;
        }

        /// <summary>
        /// 해더의 바이트 단위 길이 접근자
        /// </summary>
        public int HeaderSize => HEADER_SIZE;

        /// <summary>
        /// 인크립 타입
        /// </summary>
        public byte EncriptType { get => m_EncriptType; set => m_EncriptType = value; }

        /// <summary>
        /// 인크립 키
        /// </summary>
        public byte EntriptKey { get => m_EntriptKey; set => m_EntriptKey = value; }

        /// <summary>
        /// 로직 버전
        /// </summary>
        public int LogicVersion { get => m_LogicVersion; set => m_LogicVersion = value; }

        /// <summary>
        /// 컨텐츠 버전
        /// </summary>
        public int ContentsVersion { get => m_ContentsVersion; set => m_ContentsVersion = value; }


        /// <summary>
        /// 해더의 바이트 단위 길이
        /// </summary>
        public static readonly int HEADER_SIZE = 18;

        /// <summary>
        /// 패킷 사이즈
        /// </summary>
        public int m_PacketSize;

        /// <summary>
        /// 인크립 타입
        /// </summary>
        public byte m_EncriptType;

        /// <summary>
        /// 인크립 키
        /// </summary>
        public byte m_EntriptKey;

        /// <summary>
        /// 로직 버전
        /// </summary>
        public int m_LogicVersion;

        /// <summary>
        /// 컨텐츠 버전
        /// </summary>
        public int m_ContentsVersion;

        /// <summary>
        /// 패킷 아이디
        /// </summary>
        public int m_PacketId;


        /// <summary>
        /// 복제본 만들기
        /// </summary>
        /// <returns></returns>
        public PacketBinaryHeader Clone()
        {
            // 만들기
            PacketBinaryHeader newHeader = new PacketBinaryHeader();
            newHeader.m_PacketSize = this.m_PacketSize;
            newHeader.m_EncriptType = this.m_EncriptType;
            newHeader.m_EntriptKey = this.m_EntriptKey;
            newHeader.m_LogicVersion = this.m_LogicVersion;
            newHeader.m_ContentsVersion = this.m_ContentsVersion;
            newHeader.m_PacketId = this.m_PacketId;
            return newHeader;
        }

        /// <summary>
        /// 필드 데이터 오프셋 구하기
        /// </summary>
        public static int GetCalculateDataFieldOffset(int startOffset)
        {
            return startOffset + HEADER_SIZE;
        }

        /// <summary>
        /// 필드 데이터 크기 구하기
        /// </summary>
        public static int GetCalculateDataFieldLength(int length)
        {
            return length - HEADER_SIZE;
        }
    }
}
