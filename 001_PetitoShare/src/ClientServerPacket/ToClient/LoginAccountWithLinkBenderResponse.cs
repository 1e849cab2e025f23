/*
 * Reply to a login through a linked account. Beside the result code, it carries the account's
 * UserKey, UUID string and ServiceSerial under tags 2 to 4.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class LoginAccountWithLinkBenderResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public string UUID { get; set; }
        /// <summary>
        /// ServiceSerial is unsigned while UserKey is signed, and client and server builds must
        /// declare both with the same types.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public ulong ServiceSerial { get; set; }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            UNKOWN_EXCEPTION = 30000,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,


            NOT_EXIST_ACCOUNT_LINK = 301,
            ACCOUNT_CERTIFY_FAILED = 308,
        }
    }
}
