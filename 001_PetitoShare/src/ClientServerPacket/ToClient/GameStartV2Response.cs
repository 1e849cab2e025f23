/*
 * Reply to a game start that reports Heart, the item inventory and GameStartCount together. Its
 * Results lists the ways a start can be refused.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class GameStartV2Response : ToClient.IToClientPacketBase
    {
        private List<ConsumableItem> itemInventory;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Heart { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public List<ConsumableItem> ItemInventory
        {
            get { return this.itemInventory ?? (this.itemInventory = new List<ConsumableItem>()); }
            set { this.itemInventory = value; }
        }
        [ProtoBuf.ProtoMember(4)]
        public int GameStartCount;


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            /// <summary>
            /// Codes 400 to 404 are start refusals. Where the same numbers appear in
            /// BeginGameStartResponse and GameEndResponse, they carry the same names.
            /// </summary>
            GAME_START_HEART_LACK = 400,
            GAME_START_ITEM_LACK = 401,
            GAME_START_STAGE_INVALID = 402,
            GAME_START_STAGE_ALREADY_CLEAR = 403,
            GAME_ITEM_INVALID = 404,

            /// <summary>
            /// The 2000 range groups the INVALID_HAVE codes across replies: 2000 for key, 2001 for
            /// heart, 2002 for start count and 2004 for star.
            /// </summary>
            INVALID_HAVE_HEART = 2001,
            GAME_START_COUNT_INVALID = 2002,
        }
    }
}
