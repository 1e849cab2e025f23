/*
 * Reply with the user's SD rows as BitGroupListRow entries and a result code, plus a conversion
 * helper.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserSDResponse : ToClient.IToClientPacketBase
    {
        private List<BitGroupListRow> sdList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<BitGroupListRow> SDList
        {
            get { return this.sdList ?? (this.sdList = new List<BitGroupListRow>()); }
            set { this.sdList = value; }
        }
        /// <summary>
        /// This helper has no ProtoMember attribute, so it adds nothing to the wire. It passes the
        /// sdList field, the label "SD" and 60 to BitGroupListRow.ToLinearDataStorageWithEnable.
        /// </summary>
        public LinearDataStorageWithEnable GetSDList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("SD", this.sdList, 60);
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
