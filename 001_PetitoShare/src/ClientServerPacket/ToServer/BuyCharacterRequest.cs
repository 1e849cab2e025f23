/*
 * Holds what the client sends to buy a character, serialized with protobuf-net: user key, UUID and
 * server key as members 1 to 3, the purchase values as members 4 to 8, and a nested RewardItem as
 * member 9. PageName returns the fixed page constant. The ProtoMember numbers fix the wire layout,
 * so renumbering or reusing one breaks reading on the other side.
 */
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// キャラクター購入リクエスト
    /// </summary>
    [ProtoContract]
    public class BuyCharacterRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "BuyCharacter.aspx";
        /// <summary>
        /// Backing store for OpenSubCahpter; it stays null until the property is first read or
        /// assigned.
        /// </summary>
        private RewardItem openSubCahpter;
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
        /// <summary>キャラクターID</summary>
        [ProtoMember(4)]
        public int CharacterId { get; set; }
        /// <summary>１連鎖数</summary>
        [ProtoMember(5)]
        public int Star { get; set; }
        /// <summary>開放チャプター</summary>
        [ProtoMember(6)]
        public int UnlockChapter { get; set; }
        /// <summary>開放ストーリー</summary>
        [ProtoMember(7)]
        public int UnlockStory { get; set; }
        /// <summary>開放ステータス</summary>
        [ProtoMember(8)]
        public int UnlockStar { get; set; }
        /// <summary>強制的に開放するチャプター</summary>
        [ProtoMember(9)]
        public RewardItem OpenSubCahpter
        {
            // Creates and caches an empty RewardItem on the first read, so neither callers nor the
            // serializer get null from this property.
            get { return openSubCahpter ?? (openSubCahpter = new RewardItem()); }
            // Null may be assigned here; the next read then replaces it with a fresh, empty
            // RewardItem.
            set { openSubCahpter = value; }
        }
    }
}
