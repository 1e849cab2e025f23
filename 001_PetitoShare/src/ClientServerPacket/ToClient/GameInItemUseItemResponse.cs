/*
 * Returns the outcome of using a consumable item during a game: a result code, the item and use
 * type involved, an item count and a game start count. It shares tags 1 to 3 with
 * GameInItemBuyWithStarResponse, but GameStartCount sits at tag 5 here and at tag 6 there.
 */
using ShareLib;
using ProtoBuf;

using static Petito_Share.Petito_Enum;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class GameInItemUseItemResponse : IToClientPacketBase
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
            /// Codes 704 to 706 follow straight on from the 700 to 703 purchase codes of
            /// GameInItemBuyWithStarResponse.
            /// </summary>
            GAME_IN_ITEM_USE_INVALID                    = 704,
            GAME_IN_ITEM_USE_IS_NOT_START_INVALID       = 705,
            GAME_IN_ITEM_USE_NOT_ENOUGH_ITEM            = 706,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public ConsumableItemTypes ConsumableItemType { get; set; }

        [ProtoMember(3)]
        public InGameItemUseTypes InGameItemUseType { get; set; }

        [ProtoMember(4)]
        public int ItemCount { get; set; }

        [ProtoMember(5)]
        public int GameStartCount { get; set; }
    }
}
