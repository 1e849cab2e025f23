/*
 * Returns a result code and the IsIgnorePush flag for a device push request, with the same codes
 * as the device registration responses.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserDevicePushResponse    : IToClientPacketBase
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

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// A bool defaults to false, so a response without tag 2 reads as IsIgnorePush false.
        /// </summary>
        [ProtoMember(2)]
        public bool IsIgnorePush { get; set; }
    }
}
