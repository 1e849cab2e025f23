/*
 * Returns the result of a shop purchase made with stars. The layout matches
 * BuyShopRealMoneyResponse except that Star takes tag 4, which moves RewardItemList to tag 5 and
 * IsDirectAcquire to tag 6. Fields with the same name therefore have different tag numbers in the
 * two classes.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class BuyShopStarResponse    :   IToClientPacketBase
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
            /// Codes 800 to 803 cover star purchases; 804 is declared in
            /// UserAchievementAccumulateResponse and 805 in BuyShopRealMoneyResponse.
            /// </summary>
            SHOP_STAR_BUY_STAR_INVALID                  = 800,
            SHOP_STAR_BUY_RECORD_INVALID                = 801,
            SHOP_STAR_BUY_FAILED                        = 802,
            SHOP_STAR_BUY_REALMONEY_INVALID             = 803,

        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public int LastIndex { get; set; }

        [ProtoMember(3)]
        public int Count { get; set; }

        [ProtoMember(4)]
        public int Star { get; set; }

        [ProtoMember(5)]
        public List<RewardItem> RewardItemList 
        { 
            get
            {
                // The first read creates and stores an empty list, so later reads and adds use
                // that same list.
                return rewardItemList ?? (rewardItemList = new List<RewardItem>());
            } 

            set 
            { 
                rewardItemList = value; 
            } 
        }
        private List<RewardItem> rewardItemList;

        [ProtoMember(6)]
        public bool IsDirectAcquire { get; set; }

    }
}
