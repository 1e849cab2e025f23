/*
 * Claims one achievement's reward as a protobuf-net message. Members 1 to 3 identify the user,
 * member 4 is the achievement id, member 5 a nested RewardItem and member 6 the language number.
 * PageName returns the fixed page constant. The group claim request has the same layout but sends
 * a group id in member 4.
 */
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ユーザーの実績　獲得リクエスト
    /// </summary>
    [ProtoContract]
    public class UserAchievementAcquireRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "UserAchievementAcquire.aspx";
        /// <summary>
        /// Backing field for RewardItem; null until the property is first accessed or assigned.
        /// </summary>
        private RewardItem rewardItem;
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
        /// <summary>実績ID</summary>
        [ProtoMember(4)]
        public int AchievementId { get; set; }
        /// <summary>報酬アイテム</summary>
        [ProtoMember(5)]
        public RewardItem RewardItem
        {
            // On the first read an empty RewardItem is created and kept, so every later read
            // returns that same object and never null.
            get { return rewardItem ?? (rewardItem = new RewardItem()); }
            // Assigning null lasts only until the next read, which creates a new empty RewardItem.
            set { rewardItem = value; }
        }
        /// <summary>言語ナンバー</summary>
        [ProtoMember(6)]
        public int LanguageNumber { get; set; }
    }
}
