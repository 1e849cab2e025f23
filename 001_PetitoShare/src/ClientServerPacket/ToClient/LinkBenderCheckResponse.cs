/*
 * Returns only a result code for a check of an account link. Besides the shared codes, it reports
 * a missing link (301) and a failed certification with Facebook, Apple Game Center or Google Play
 * (10100 to 10102).
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class LinkBenderCheckResponse        : IToClientPacketBase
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
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }
    }
}
