/*
 * Registers an account link for the user through a protobuf-net message. Members 1 to 3 are the
 * shared identity fields, 4 to 6 the client's link type, id and token, and 7 a nested
 * AppleAccountLink. The fields and numbering match the link-check request, so the two differ only
 * in the page constant that PageName returns.
 */
using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    /// <summary>
    /// ユーザーのバインダー連携登録リクエスト
    /// </summary>
    [ProtoContract]
    public class LinkBenderRegistRequest : IToServerPacketUser
    {
        /// <summary>ページ名</summary>
        public const string PAGE_NAME = "LinkBenderRegist.aspx";
        /// <summary>
        /// Backing field for AppleAccountLink; it is null until the property is first read or set.
        /// </summary>
        private AppleAccountLink appleAccountLink;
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
        /// <summary>クライアント側の連携先</summary>
        [ProtoMember(4)]
        public AcccountLinkBenderType BenderType { get; set; }
        /// <summary>クライアント側のバインダーID</summary>
        [ProtoMember(5)]
        public string BenderId { get; set; }
        /// <summary>クライアント側のトークン</summary>
        [ProtoMember(6)]
        public string BenderToken { get; set; }
        /// <summary>アップルアカウント連携</summary>
        [ProtoMember(7)]
        public AppleAccountLink AppleAccountLink
        {
            // Builds and caches an empty AppleAccountLink on the first read, so callers can set
            // its members without checking for null.
            get { return appleAccountLink ?? (appleAccountLink = new AppleAccountLink()); }
            // An assigned null is replaced by a fresh empty object on the next read.
            set { appleAccountLink = value; }
        }
    }
}
