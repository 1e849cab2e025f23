/*
 * Reply with the user's Heart and consumable item inventory, beside a result code.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserItemInventoryResponse : ToClient.IToClientPacketBase
    {
        private List<ConsumableItem> itemInventory;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Heart { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public List<ConsumableItem> ItemInventory
        {
            // Protobuf writes nothing for an empty list, so a reply with no items would otherwise
            // decode with a null list. The fallback here turns that into an empty list.
            get { return this.itemInventory ?? (this.itemInventory = new List<ConsumableItem>()); }
            set { this.itemInventory = value; }
        }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,
        }
    }
}
