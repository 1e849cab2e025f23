/*
 * Returns the result of a nickname change paid with stars: a result code, a star count, the stars
 * used and the new name. Codes 850 to 854 and 2004 cover the name and star checks.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserNickNameChangeResponse    : IToClientPacketBase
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

            INVALID_HAVE_STAR                           = 2004,
            INVALID_CHANGE_STAR                         = 854,
            INVALID_ORIGIN_CHANGE_NICK_NAME             = 853,
            INVALID_NICK_NAME                           = 852,
            EXIST_NICK_NAME                             = 850,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public int Star { get; set; }

        [ProtoMember(3)]
        public int UseStar { get; set; }

        /// <summary>
        /// A string property has no default, so it stays null unless the sender sets it, and
        /// protobuf-net writes nothing for a null string.
        /// </summary>
        [ProtoMember(4)]
        public string ChangedNickName { get; set; }
    }
}
