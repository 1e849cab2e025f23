/*
 * Carries a real-money shop purchase to the server as a protobuf-net message: the shared user
 * identity fields as members 1 to 3, the ShopRealMoney entry as member 4 and the language number
 * as member 5. PageName returns the fixed page constant, and the member numbers must match on both
 * ends.
 */
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ショップ　リアルマネー購入リクエスト
    /// </summary>
    [ProtoContract]
    public class BuyShopRealMoneyRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "BuyShopRealMoney.aspx";
        /// <summary>
        /// Backing field for ShopRealMoney, null until first accessed or set.
        /// </summary>
        private ShopRealMoney shopRealMoney;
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
        /// <summary>ショップ　リアルマネー</summary>
        [ProtoMember(4)]
        public ShopRealMoney ShopRealMoney
        {
            // The first read builds a default ShopRealMoney and keeps it, so later reads return
            // that same instance and never null.
            get { return shopRealMoney ?? (shopRealMoney = new ShopRealMoney()); }
            // Assigning null only lasts until the next read, which creates a new default object.
            set { shopRealMoney = value; }
        }
        /// <summary>言語ナンバー</summary>
        [ProtoMember(5)]
        public int LanguageNumber { get; set; }
    }
}
