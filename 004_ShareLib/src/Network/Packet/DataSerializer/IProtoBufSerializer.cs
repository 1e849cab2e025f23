namespace ShareLib.Network.Packet.DataSerializer
{
    /// <summary>
    /// 프로토 버퍼 직렬화 처리자
    /// </summary>
    public interface IProtoBufSerializer : IDataSerializer
    {
    }
}
