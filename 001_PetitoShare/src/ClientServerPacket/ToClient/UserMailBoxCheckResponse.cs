/*
 * Reply to a mailbox check with two ints, LastIndex and Count, beside a result code. Unlike
 * UserMailBoxResponse, it carries no mail entries.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserMailBoxCheckResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int LastIndex { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int Count { get; set; }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,
        }
    }
}
