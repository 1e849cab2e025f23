/*
 * Carries the server's answer to buying a consumable in-game item with stars. It holds a result
 * code, the item and use type the purchase concerned, a stars-used count, a star count and a game
 * start count. Every field is a plain value under a fixed protobuf tag, so renumbering a tag
 * breaks peers that still use the old number.
 */
using ShareLib;
using ProtoBuf;

using static Petito_Share.Petito_Enum;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class GameInItemBuyWithStarResponse    : IToClientPacketBase
    {
        /// <summary>
        /// ResultNumber carries one of these values as a plain int, so the numbers are the contract
        /// with the client. Codes 700 to 703 belong to this purchase, and the rest recur in other
        /// responses.
        /// </summary>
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

            GAME_IN_ITEM_BUY_NOT_ENOUGH_STAR            = 700,
            GAME_IN_ITEM_BUY_WITH_STAR_HAVE_ITEM        = 701,
            GAME_IN_ITEM_BUY_INVALID                    = 702,
            GAME_IN_ITEM_BUY_IS_NOT_START_INVALID       = 703,
        }

        /// <summary>
        /// An int that is never assigned is 0, which equals SUCCESS.
        /// </summary>
        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public ConsumableItemTypes ConsumableItemType { get; set; }

        [ProtoMember(3)]
        public InGameItemUseTypes InGameItemUseType { get; set; }

        [ProtoMember(4)]
        public int UseStar { get; set; }

        [ProtoMember(5)]
        public int Star { get; set; }

        [ProtoMember(6)]
        public int GameStartCount { get; set; }
    }
}
