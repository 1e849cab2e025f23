/*
 * Sends a list of AchievementAccumulate entries with a result code. Unlike the BitGroupListRow
 * achievement responses, it has no conversion method. The list is created on first read, so the
 * property never returns null.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserAchievementAccumulateResponse    : IToClientPacketBase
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
            /// This code shares the 800 series with the star shop codes of BuyShopStarResponse,
            /// which end at 803.
            /// </summary>
            SHOP_REALMONEY_BUY_STAR_INVALID             = 804,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public List<AchievementAccumulate> AchievementAccumulateList 
        { 
            get
            {
                return achievementAccumulateList ?? (achievementAccumulateList = new List<AchievementAccumulate>());
            } 

            set 
            { 
                achievementAccumulateList = value; 
            } 
        }
        private List<AchievementAccumulate> achievementAccumulateList;
    }
}
