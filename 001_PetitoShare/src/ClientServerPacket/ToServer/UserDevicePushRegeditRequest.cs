using static Petito_Share.Petito_Enum;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ユーザーデバイスのプッシュ登録リクエスト
    /// </summary>
    [ProtoContract]
    public class UserDevicePushRegeditRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "UserDevicePushRegedit.aspx";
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
        /// <summary>デバイスタイプ</summary>
        [ProtoMember(4)]
        public DeviceTypes DeviceType;
        /// <summary>PUSHトークン</summary>
        [ProtoMember(5)]
        public string PushToken { get; set; }
        /// <summary>プッシュ拒否フラグ</summary>
        [ProtoMember(6)]
        public bool IsIgnorePush;
    }
}
