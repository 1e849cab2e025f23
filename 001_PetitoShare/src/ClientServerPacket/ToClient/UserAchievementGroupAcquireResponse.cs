/*
 * Answers an achievement group acquisition with the same layout as UserAchievementGroupResponse: a
 * result code at tag 1 and BitGroupListRow rows at tag 2. GetAchievementGroupList converts those
 * rows with the ACHIEVEMENT_GROUP label, and the property creates an empty list on first read.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserAchievementGroupAcquireResponse    : IToClientPacketBase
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
        /// Passes achievementGroupList rather than AchievementGroupList, so when the list has been
        /// neither assigned nor read the converter receives null, not the empty list the property
        /// would create.
        /// </summary>
        public LinearDataStorageWithEnable GetAchievementGroupList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("ACHIEVEMENT_GROUP", achievementGroupList, 60);
        }

    }
}
