/*
 * Reports the result of buying a sub story with stars: a result code, the id that was opened, a
 * star count and the stars used. Its error codes cover sub story checks (507 to 511), character
 * chapter and story checks (652, 653) and a star holding check (2004).
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class BuySubStoryResponse        :   IToClientPacketBase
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

            SUB_STORY_BUY_NOT_EXIST                     = 507,
            SUB_STORY_BUY_INVALID                       = 508,
            SUB_STORY_BUY_STAR_INVALID                  = 509,
            SUB_STORY_BUY_EXIST                         = 510,
            SUB_STORY_BUY_CHARACTER_INVALID             = 511,
            /// <summary>
            /// This is the same value as INVALID_HAVE_STAR in GameContinueResponse and
            /// UserNickNameChangeResponse.
            /// </summary>
            INVALID_HAVE_STAR                           = 2004,
            CHARACTER_BUY_CHPATER_INVALID               = 652,
            CHARACTER_BUY_STORY_INVALID                 = 653,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public int OpenSubId { get; set; }

        [ProtoMember(3)]
        public int Star { get; set; }

        [ProtoMember(4)]
        public int UseStar { get; set; }
    }
}
