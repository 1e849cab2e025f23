/*
 * Reply to account creation. It carries the result code plus the link type, UserKey, UUID and
 * ServiceSerial under tags 2 to 5. Its Results adds creation refusals for the nickname, an
 * existing link and a duplicate serial.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class AccountCreateResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public Petito_Enum.AcccountLinkBenderType BenderType { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public long UserKey { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string UUID { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public ulong ServiceSerial { get; set; }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            UNKOWN_EXCEPTION = 30000,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,


            INVALID_NICK_NAME = 852,
            ALREADY_EXIST_ACCOUNT_LINK = 302,
            DUPLICATED_SERVICE_SERIAL = 309,

            EXIST_NICK_NAME = 850,

            /// <summary>
            /// Each external sign-in service has its own code in the 10100 range, so the client can
            /// report which certification failed.
            /// </summary>
            FACEBOOK_CERTIFY_FAILED = 10100,
            APPLE_GAMECENTER_CERTIFY_FAILED = 10101,
            GOOGLE_PLAY_CERTIFY_FAILED = 10102,
        }
    }
}
