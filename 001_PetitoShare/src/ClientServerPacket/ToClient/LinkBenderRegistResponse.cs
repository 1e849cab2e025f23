/*
 * Returns only a result code when registering an account link. It uses the same codes as
 * LinkBenderCheckResponse plus 512 for a duplicated link.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class LinkBenderRegistResponse       : IToClientPacketBase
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

            NOT_EXIST_ACCOUNT_LINK                      = 301,
            FACEBOOK_CERTIFY_FAILED                     = 10100,
            APPLE_GAMECENTER_CERTIFY_FAILED             = 10101,
            GOOGLE_PLAY_CERTIFY_FAILED                  = 10102,
            /// <summary>
            /// This code has the same value, 512, as DUPLICATED_ACCOUNT_LINK in
            /// LinkBenderUnRegistResponse.
            /// </summary>
            DUPLICATED_ACCOUNT_LINK                     = 512,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }
    }
}
