using static Petito_Share.Petito_Enum;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ゲーム内アイテム一つを一連鎖で購入リクエスト
    /// </summary>
    [ProtoContract]
    public class GameInItemBuyWithStarRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "GameInItemBuyWithStar.aspx";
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
        /// <summary>ゲーム内消費アイテムの種類</summary>
        [ProtoMember(4)]
        public ConsumableItemTypes ConsumableItemType { get; set; }
        /// <summary>ゲーム内アイテム使用の種別</summary>
        [ProtoMember(5)]
        public InGameItemUseTypes InGameItemUseType { get; set; }
        /// <summary>使用連鎖数</summary>
        [ProtoMember(6)]
        public int UseStar { get; set; }
        /// <summary>１連鎖数</summary>
        [ProtoMember(7)]
        public int Star { get; set; }
        /// <summary>ゲーム開始回数</summary>
        [ProtoMember(8)]
        public int GameStartCount { get; set; }
    }
}
