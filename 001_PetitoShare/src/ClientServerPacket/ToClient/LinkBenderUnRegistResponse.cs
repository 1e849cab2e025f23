/*
 * Returns only a result code when removing an account link. Its codes and values match
 * LinkBenderRegistResponse exactly, including 512 for a duplicated link.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class LinkBenderUnRegistResponse     : IToClientPacketBase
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

            /// <summary>
            /// Values 301 and 10100 to 10102 are shared with LinkBenderCheckResponse and
            /// LinkBenderRegistResponse.
            /// </summary>
            NOT_EXIST_ACCOUNT_LINK                      = 301,
            FACEBOOK_CERTIFY_FAILED                     = 10100,
            APPLE_GAMECENTER_CERTIFY_FAILED             = 10101,
            GOOGLE_PLAY_CERTIFY_FAILED                  = 10102,
            DUPLICATED_ACCOUNT_LINK                     = 512,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }
    }
}
