/*
 * Reply with the user's Illust rows as BitGroupListRow entries and a result code, plus a helper
 * that turns the rows into a LinearDataStorageWithEnable.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserIllustResponse : ToClient.IToClientPacketBase
    {
        private List<BitGroupListRow> illustdList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<BitGroupListRow> IllustdList
        {
            get { return this.illustdList ?? (this.illustdList = new List<BitGroupListRow>()); }
            set { this.illustdList = value; }
        }
        /// <summary>
        /// This helper has no ProtoMember attribute, so it sends nothing. It reads the illustdList
        /// field directly rather than through the property. It hands the rows to
        /// BitGroupListRow.ToLinearDataStorageWithEnable with the label "ILLUST" and 60, the same
        /// call UserSDResponse and UserCharacterResponse make.
        /// </summary>
        public LinearDataStorageWithEnable GetIllustdList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("ILLUST", this.illustdList, 60);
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
