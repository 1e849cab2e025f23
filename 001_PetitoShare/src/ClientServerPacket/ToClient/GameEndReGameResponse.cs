/*
 * Returns a result code with Heart, Key and ClearScore counts when a finished game is played
 * again. Only the shared codes are defined, with no account lookup code.
 */
using ShareLib;
using ProtoBuf;


namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class GameEndReGameResponse      : IToClientPacketBase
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

        }

        /// <summary>
        /// Unset int fields read as 0, so on a failure Heart, Key and ClearScore are 0 unless the
        /// server fills them.
        /// </summary>
        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public int Heart { get; set; }

        [ProtoMember(3)]
        public int Key { get; set; }

        [ProtoMember(4)]
        public int ClearScore { get; set; }
    }
}
