using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ユーザーのユニティ報酬リクエスト
    /// </summary>
    [ProtoContract]
    public class UserUnityRewardRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "UserUnityReward.aspx";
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
    }
}
