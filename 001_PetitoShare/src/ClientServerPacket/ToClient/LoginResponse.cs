/*
 * Login reply that hands the client its whole starting state in one message. That state covers
 * Heart, Star, Key, nickname, item inventory, story books, chosen character, game-start count,
 * heart regen timer and shop time limits. Collection and object members lazily create an empty
 * instance on first read, so neither callers nor the serializer get null from them.
 */
using System;
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class LoginResponse : ToClient.IToClientPacketBase
    {
        /// <summary>
        /// Backing fields for the lazy getters below; each stays null until its getter or setter
        /// first runs.
        /// </summary>
        private ShopTimeLimit shopTimeLimit;
        private List<ConsumableItem> itemInventory;
        private List<StoryBook> storyBookList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Heart { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int Star { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int Key { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public string NickName { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public List<ConsumableItem> ItemInventory
        {
            get { return this.itemInventory ?? (this.itemInventory = new List<ConsumableItem>()); }
            set { this.itemInventory = value; }
        }
        /// <summary>
        /// Public fields rather than properties; protobuf-net serializes fields and properties
        /// alike, so tags 7 to 9 sit on the wire like their neighbours.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        public TimeSpan PrevLoginTime;
        [ProtoBuf.ProtoMember(8)]
        public TimeSpan LoginTime;
        [ProtoBuf.ProtoMember(9)]
        public int ServerKey;
        [ProtoBuf.ProtoMember(10)]
        public List<StoryBook> StoryBookList
        {
            get { return this.storyBookList ?? (this.storyBookList = new List<StoryBook>()); }
            set { this.storyBookList = value; }
        }
        [ProtoBuf.ProtoMember(11)]
        public int ChoiceCharacter { get; set; }
        [ProtoBuf.ProtoMember(12)]
        public int GameStartCount { get; set; }
        [ProtoBuf.ProtoMember(13)]
        public int NextHeartRegenSecond { get; set; }
        [ProtoBuf.ProtoMember(14)]
        public ShopTimeLimit ShopTimeLimit
        {
            // Creates the ShopTimeLimit on first read, so a reply decoded without tag 14 still
            // yields an object.
            get { return this.shopTimeLimit ?? (this.shopTimeLimit = new ShopTimeLimit()); }
            set { this.shopTimeLimit = value; }
        }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            ACCOUNT_STATE_BLOCK = 305,
        }
    }
}
