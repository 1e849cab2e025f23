/*
 * Acknowledges a device push registration with a single result code, using the same codes and
 * values as UserDeviceMiscRegeditResponse.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserDevicePushRegeditResponse    : IToClientPacketBase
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
            /// <summary>
            /// The value 106 matches the same-named member in UserDeviceMiscRegeditResponse and
            /// UserDevicePushResponse.
            /// </summary>
            NOT_EXIST_ACCOUNT_FROM_USER_KEY             = 106,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

    }
}
