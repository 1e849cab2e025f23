/*
 * Reports whether a game continue paid with stars succeeded, returning a result code, a star count
 * and the stars used. Codes 950 to 952 and 2004 cover the star checks.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class GameContinueResponse      : IToClientPacketBase
    {
        public enum Results
        {
	        /* Success Series 	(0  to  10) */
			SUCCESS 									= 0,

	        /* Result Series 	(50 to 100) */
	        UNKOWN_FAILED 								= 50,

			/// <summary>
			/// Like every code except SUCCESS, this one is nonzero, so an equality test against 0
			/// reports it as a failure.
			/// </summary>
			SQL_UNKNOWN_FAILED 							= 1,

            /* Common Error Series	(100 to 1000) */
	        INVALID_INPUT_PARAMMETER 					= 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION             = 100,

            INVALID_HAVE_STAR                           = 2004,
            INVALID_GAME_CONTINUE_MAX_STAR              = 950,
            INVALID_GAME_CONTINUE_STAR                  = 951,
            INVALID_GAME_CONTINUE_USE_STAR              = 952,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public int Star { get; set; }

        [ProtoMember(3)]
        public int UseStar { get; set; }
    }
}
