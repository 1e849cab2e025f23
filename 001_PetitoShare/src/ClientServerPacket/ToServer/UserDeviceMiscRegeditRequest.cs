using static Petito_Share.Petito_Enum;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ユーザーデバイスのその他情報登録リクエスト
    /// </summary>
    [ProtoContract]
    public class UserDeviceMiscRegeditRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "UserDeviceMiscRegedit.aspx";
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
        public DeviceTypes DeviceType { get; set; }
        /// <summary>広告id</summary>
        [ProtoMember(5)]
        public string Adid { get; set; }
        /// <summary>言語ナンバー</summary>
        [ProtoMember(6)]
        public int LanguageNumber { get; set; }
    }
}
