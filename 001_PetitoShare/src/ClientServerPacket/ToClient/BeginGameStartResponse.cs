/*
 * Reply to BeginGameStart with the same members and tags as GameStartV2Response: result code,
 * Heart, item inventory and GameStartCount.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class BeginGameStartResponse : ToClient.IToClientPacketBase
    {
        private List<ConsumableItem> itemInventory;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Heart { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public List<ConsumableItem> ItemInventory
        {
            // An empty inventory is omitted on the wire, so this fallback keeps the decoded list
            // non-null.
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
            /// Results here defines no 401 or 403, unlike GameStartV2Response; the codes it keeps
            /// use the same values.
            /// </summary>
            GAME_START_HEART_LACK = 400,
            GAME_START_STAGE_INVALID = 402,
            GAME_ITEM_INVALID = 404,

            INVALID_HAVE_HEART = 2001,
            GAME_START_COUNT_INVALID = 2002,
        }
    }
}
