/*
 * Acknowledges a device misc registration with a single result code. Code 106 reports an account
 * missing when looked up by user key, apart from 101 for a lookup by UUID.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserDeviceMiscRegeditResponse    : IToClientPacketBase
    {
        public enum Results
        {
	        /* Success Series 	(0  to  10) */
			SUCCESS 									= 0,

	        /* Result Series 	(50 to 100) */
	        UNKOWN_FAILED 								= 50,

            /* Common Error Series	(100 to 1000) */
			NOT_EXIST_ACCOUNT_FROM_UUID					= 101,
	        INVALID_INPUT_PARAMMETER 					= 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION             = 100,
            NOT_EXIST_ACCOUNT_FROM_USER_KEY             = 106,
        }

        /// <summary>
        /// This value is 0, meaning SUCCESS, when never assigned.
        /// </summary>
        [ProtoMember(1)]
        public int ResultNumber { get; set; }

    }
}
