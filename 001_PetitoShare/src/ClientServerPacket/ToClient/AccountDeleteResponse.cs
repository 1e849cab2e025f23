/*
 * Returns only a result code for an account deletion request. Code 305 reports an account in the
 * block state, 306 one in the delete state, and 513 a deletion that failed.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class AccountDeleteResponse         : IToClientPacketBase
    {
        public enum Results
        {
	        /* Success Series 	(0  to  10) */
			SUCCESS 									= 0,

	        /* Result Series 	(50 to 100) */
	        UNKOWN_FAILED 								= 50,

            /* Common Error Series	(100 to 1000) */
	        INVALID_INPUT_PARAMMETER 					= 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION             = 100,

            ACCOUNT_STATE_BLOCK                         = 305,
            ACCOUNT_STATE_DELETE                        = 306,
            FAILED_DELETE_ACCOUNT                       = 513,

        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }
    }
}
