/*
 * Returns the result of a real-money shop purchase: a result code, LastIndex and Count, the
 * rewards granted and an IsDirectAcquire flag. Receipt failures get their own codes, 6450 to 6452,
 * and a product already bought gets 805. RewardItemList is created on first read, so callers can
 * add to it or loop over it without a null check.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class BuyShopRealMoneyResponse       : IToClientPacketBase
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
            /// These codes are declared in descending order, but the client receives the values, so
            /// their place in the list has no effect.
            /// </summary>
            RECEIPT_FAILED_VALIDATE                     = 6452,
            RECEIPT_INVALID                             = 6451,
            RECEIPT_DUPLICATE                           = 6450,
            SHOP_ALREAY_BUY_PRODUCT                     = 805,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public int LastIndex { get; set; }

        [ProtoMember(3)]
        public int Count { get; set; }

        [ProtoMember(4)]
        public List<RewardItem> RewardItemList 
        { 
            get
            {
                return rewardItemList ?? (rewardItemList = new List<RewardItem>());
            } 

            set 
            { 
                rewardItemList = value; 
            } 
        }
        private List<RewardItem> rewardItemList;

        [ProtoMember(5)]
        public bool IsDirectAcquire { get; set; }
    }
}
