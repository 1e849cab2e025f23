/*
 * Sends a player's shop purchase records as BitGroupListRow entries, using the same
 * list-and-convert pattern as the achievement responses. GetShopRerocdList turns them into a
 * LinearDataStorageWithEnable under the label SHOP_REOCRD.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserShopRecordResponse    : IToClientPacketBase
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
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public List<BitGroupListRow> ShopRerocdList 
        { 
            get
            {
                return shopRerocdList ?? (shopRerocdList = new List<BitGroupListRow>());
            } 

            set 
            { 
                shopRerocdList = value; 
            } 
        }
        private List<BitGroupListRow> shopRerocdList;

        /// <summary>
        /// Reads shopRerocdList directly, so it passes null when the property has been neither set
        /// nor read.
        /// </summary>
        public LinearDataStorageWithEnable GetShopRerocdList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("SHOP_REOCRD", shopRerocdList, 60);
        }
    }
}
