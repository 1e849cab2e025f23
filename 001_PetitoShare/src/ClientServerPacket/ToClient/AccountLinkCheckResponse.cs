/*
 * Reply to an account-link check. It carries a result code under tag 1 and an
 * AcccountLinkBenderType value under tag 2.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class AccountLinkCheckResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public Petito_Enum.AcccountLinkBenderType BenderType { get; set; }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            UNKOWN_EXCEPTION = 30000,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,


            /// <summary>
            /// Codes 301 and 308 use the same values as in LoginAccountWithLinkBenderResponse, so
            /// link failures read alike in both replies.
            /// </summary>
            NOT_EXIST_ACCOUNT_LINK = 301,
            ACCOUNT_CERTIFY_FAILED = 308,
        }
    }
}
