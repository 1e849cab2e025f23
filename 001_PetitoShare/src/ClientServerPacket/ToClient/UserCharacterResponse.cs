/*
 * Reply with the user's character rows as BitGroupListRow entries and a result code; the list
 * getter never returns null.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserCharacterResponse : ToClient.IToClientPacketBase
    {
        private List<BitGroupListRow> characterList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<BitGroupListRow> CharacterList
        {
            get { return this.characterList ?? (this.characterList = new List<BitGroupListRow>()); }
            set { this.characterList = value; }
        }
        /// <summary>
        /// Converts the raw rows on demand by calling BitGroupListRow.ToLinearDataStorageWithEnable
        /// with "CHARACTER" and 60. Only the label differs from the Illust and SD replies.
        /// </summary>
        public LinearDataStorageWithEnable GetCharacterList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("CHARACTER", this.characterList, 60);
        }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,
        }
    }
}
