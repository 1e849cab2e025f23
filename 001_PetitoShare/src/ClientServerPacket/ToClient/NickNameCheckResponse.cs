/*
 * Reply to a nickname check that holds only a result code from Results. Codes 850 to 852 are the
 * nickname rejections; they sit beside the general codes 0, 50, 100, 1000 and 30000.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class NickNameCheckResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            UNKOWN_EXCEPTION = 30000,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            FILTER_NICK_NAME = 851,
            EXIST_NICK_NAME = 850,
            INVALID_NICK_NAME = 852,
        }
    }
}
