using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// サブストーリー購入リクエスト
    /// </summary>
    [ProtoContract]
    public class BuySubStoryRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "BuySubStory.aspx";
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
        /// <summary>サブストーリーID</summary>
        [ProtoMember(4)]
        public int OpenSubId { get; set; }
        /// <summary>１連鎖数</summary>
        [ProtoMember(5)]
        public int Star { get; set; }
        /// <summary>使用連鎖数</summary>
        [ProtoMember(6)]
        public int UseStar { get; set; }
    }
}
