/*
 * Sends a player's achievement groups as BitGroupListRow entries under tag 2, next to a result
 * code. GetAchievementGroupList converts them into a LinearDataStorageWithEnable labelled
 * ACHIEVEMENT_GROUP. The property builds an empty list on first read, so reading it never yields
 * null.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserAchievementGroupResponse      : IToClientPacketBase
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
        public List<BitGroupListRow> AchievementGroupList 
        { 
            get
            {
                return achievementGroupList ?? (achievementGroupList = new List<BitGroupListRow>());
            } 

            set 
            { 
                achievementGroupList = value; 
            } 
        }
        private List<BitGroupListRow> achievementGroupList;

        /// <summary>
        /// Reads achievementGroupList directly, not through the property, so it passes null when
        /// the list has been neither set nor read. It passes 60 as the third argument, the same as
        /// the other list conversions.
        /// </summary>
        public LinearDataStorageWithEnable GetAchievementGroupList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("ACHIEVEMENT_GROUP", achievementGroupList, 60);
        }
    }
}
