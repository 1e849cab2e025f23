/*
 * Sends a user's iOS purchase-restore entries, encoded by protobuf-net, to the server page named
 * in PAGE_NAME.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Petito_Share.ClientServerPacket.ToServer
{
    [ProtoContract]
    public class UseriOSReStorePurchasedRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "UseriOSReStorePurchased.aspx";

        public string PageName { get { return PAGE_NAME; } }
        [ProtoMember(1)]
        public long UserKey { get; set; } = 0;
        [ProtoMember(2)]
        public string UserUUID { get; set; }
        [ProtoMember(3)]
        public int ServerKey { get; set; } = 0;
        List<ShareFormat.ReStoreInfo> reStoreInfoList = null;
        /// <summary>
        /// Never returns null: reading it while the field is null stores a new empty list, so
        /// entries can be added directly, and assigning null only resets it to that state.
        /// </summary>
        [ProtoMember(4)]
        public List<ShareFormat.ReStoreInfo> ReStoreInfoList { get { return reStoreInfoList ?? (reStoreInfoList = new List<ShareFormat.ReStoreInfo>()); } set { reStoreInfoList = value; } }
    }
}
