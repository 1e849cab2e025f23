/*
 * Answers an achievement acquisition with the same fields, tags and conversion as
 * UserAchievementResponse: a result code and a lazily created list of BitGroupListRow rows.
 * GetAchievementList turns that list into a LinearDataStorageWithEnable under the ACHIEVEMENT
 * label.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserAchievementAcquireResponse    : IToClientPacketBase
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
        public List<BitGroupListRow> AchievementList 
        { 
            get
            {
                return achievementList ?? (achievementList = new List<BitGroupListRow>());
            } 

            set 
            { 
                achievementList = value; 
            } 
        }
        private List<BitGroupListRow> achievementList;

        /// <summary>
        /// Uses the backing field, so an achievement list that was never set or read reaches
        /// ToLinearDataStorageWithEnable as null instead of as an empty list.
        /// </summary>
        public LinearDataStorageWithEnable GetAchievementList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("ACHIEVEMENT", achievementList, 60);
        }
    }
}
