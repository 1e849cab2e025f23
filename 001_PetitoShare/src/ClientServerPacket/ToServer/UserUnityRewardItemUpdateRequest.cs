using ProtoBuf;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ユーザーのユニティ報酬アップデートリクエスト
    /// </summary>
    [ProtoContract]
    public class UserUnityRewardItemUpdateRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "UserUnityRewardItemUpdate.aspx";
        #region IToServerPacketUser
        /// <summary>ページ名</summary>
        public string PageName => PAGE_NAME;
        /// <summary>ユーザーキー</summary>
        [ProtoMember(1)]
        public long UserKey { get; set; }
        /// <summary>ユーザーUUID</summary>
        [ProtoMember(2)]
        public string UserUUID { get; set; }
        /// <summary>サーバーキー</summary>
        [ProtoMember(3)]
        public int ServerKey { get; set; }
        #endregion
        /// <summary>ユニティ報酬データ</summary>
        [ProtoMember(4)]
        public UnityReward UnityReward { get; set; }
        /// <summary>アイテムの種類</summary>
        [ProtoMember(5)]
        public int ItemType { get; set; }
    }
}
