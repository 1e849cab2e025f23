/*
 * Turns several game response objects into protobuf wire data and back, with one static Write and
 * one static Read per response type. Each Write emits only fields whose values are not the
 * default, in ascending field-number order. Nested items, rewards and shop offers are framed as
 * length-prefixed sub-items, and each one is handed to the matching Write or Read overload for
 * that type. Each Read loops over field headers until its stream or sub-item ends. It creates the
 * target object on the first field it meets, or at the end if none arrived, and it skips fields it
 * does not know. Both directions must agree on the field numbers used here, so renumbering a field
 * breaks every existing client.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using static Petito_Share.Petito_Enum;

public sealed partial class PetitoClientPacketDataSerializerResponse : TypeModel
{
    /// <summary>
    /// Writes the four fields of a game start result. Field numbers 1 to 4 are the wire contract
    /// and must match the Read overload below.
    /// </summary>
    private static void Write(GameStartV2Response a, ProtoWriter b)
    {
        // The writer only knows this exact type's fields. A subclass instance is rejected with an
        // exception instead of having its extra members silently dropped.
        if ((object)((object)a).GetType() != typeof(GameStartV2Response)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(GameStartV2Response), ((object)a).GetType());
        }
        int num = a.ResultNumber;
        // Zero is never written, because a missing field reads back as zero anyway. For example,
        // ResultNumber 0 produces no bytes. Heart 5 produces header byte 0x08|... for field 2
        // (2<<3|0 = 0x10) followed by 0x05. A negative int32 still costs ten varint bytes.
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int heart = a.Heart;
        if (heart != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(heart, b);
        }
        List<ConsumableItem> itemInventory = a.ItemInventory;
        // A null list and an empty list both write nothing, so the client cannot tell them apart.
        // On read, the property keeps whatever value it had before.
        if (itemInventory != null) {
            List<ConsumableItem> list = itemInventory;
            using (List<ConsumableItem>.Enumerator enumerator = list.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    ConsumableItem current = enumerator.Current;
                    // The list is written as a repeated field with one header per element, not as
                    // a packed block. Each element gets header 0x1A (field 3, length-delimited),
                    // followed by its own length-prefixed body.
                    ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                    // The token returned here must be passed to EndSubItem after the element is
                    // written, so the writer can fill in the sub-item's length prefix.
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
        int gameStartCount = a.GameStartCount;
        if (gameStartCount != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(gameStartCount, b);
        }
    }
    /// <summary>
    /// Reads a game start result. It fills the passed instance when there is one, or creates it on
    /// demand when a is null, and returns the filled object.
    /// </summary>
    private static GameStartV2Response Read(GameStartV2Response a, ProtoReader b)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item. Nested
        // reads therefore stop at their own boundary and do not consume the parent's fields.
        while ((fieldNumber = b.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    // The object is created only once a field arrives. NoteObject registers it
                    // with the reader before any field is set, which lets reference tracking
                    // resolve it later.
                    if ((object)a == null) {
                        GameStartV2Response gameStartV2Response = new GameStartV2Response();
                        ProtoReader.NoteObject(gameStartV2Response, b);
                        a = gameStartV2Response;
                    }
                    a.ResultNumber = b.ReadInt32();
                    break;
                case 2:
                    if ((object)a == null) {
                        GameStartV2Response gameStartV2Response2 = new GameStartV2Response();
                        ProtoReader.NoteObject(gameStartV2Response2, b);
                        a = gameStartV2Response2;
                    }
                    a.Heart = b.ReadInt32();
                    break;
                case 3: {
                        if ((object)a == null) {
                            GameStartV2Response gameStartV2Response3 = new GameStartV2Response();
                            ProtoReader.NoteObject(gameStartV2Response3, b);
                            a = gameStartV2Response3;
                        }
                        // Elements are appended to any list already on the object, so reading into
                        // a prepared instance merges rather than replaces.
                        List<ConsumableItem> itemInventory = a.ItemInventory;
                        List<ConsumableItem> list = itemInventory;
                        if (itemInventory == null) {
                            itemInventory = new List<ConsumableItem>();
                        }
                        // The current field number is kept so the loop below can keep consuming
                        // elements only while the next header repeats that same number.
                        fieldNumber = b.FieldNumber;
                        do {
                            List<ConsumableItem> list2 = itemInventory;
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            // Each element is read into a new ConsumableItem, because null is
                            // passed as the target. The element's fields come only from its own
                            // sub-item.
                            ConsumableItem item = Read((ConsumableItem)null, b);
                            ProtoReader.EndSubItem(token, b);
                            list2.Add(item);
                        } while (b.TryReadFieldHeader(fieldNumber));
                        // The property is assigned only when a new list had to be created. For
                        // example, an existing list of 2 items plus 3 wire entries ends with 5
                        // items in the same list object, with no reassignment.
                        list = ((object)list == (object)itemInventory) ? null : itemInventory;
                        if (list != null) {
                            a.ItemInventory = list;
                        }
                        break;
                    }
                case 4:
                    if ((object)a == null) {
                        GameStartV2Response gameStartV2Response4 = new GameStartV2Response();
                        ProtoReader.NoteObject(gameStartV2Response4, b);
                        a = gameStartV2Response4;
                    }
                    a.GameStartCount = b.ReadInt32();
                    break;
                // Unknown field numbers are skipped using their wire type. Data from a newer
                // layout with extra fields still reads, with those fields dropped.
                default:
                    if ((object)a == null) {
                        GameStartV2Response gameStartV2Response5 = new GameStartV2Response();
                        ProtoReader.NoteObject(gameStartV2Response5, b);
                        a = gameStartV2Response5;
                    }
                    b.SkipField();
                    break;
            }
        }
        // An empty message still yields a new object with all defaults, so callers never get null
        // back from a zero-length payload.
        if ((object)a == null) {
            GameStartV2Response gameStartV2Response6 = new GameStartV2Response();
            ProtoReader.NoteObject(gameStartV2Response6, b);
            a = gameStartV2Response6;
        }
        return a;
    }
    /// <summary>
    /// Uses the same field numbers and types as the game start result above. A payload written from
    /// either type reads cleanly into the other.
    /// </summary>
    private static void Write(BeginGameStartResponse a, ProtoWriter b)
    {
        if ((object)((object)a).GetType() != typeof(BeginGameStartResponse)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(BeginGameStartResponse), ((object)a).GetType());
        }
        // Same rule as the other Write overloads: a ResultNumber of 0 writes no bytes, and the
        // reader leaves the property at its default.
        int num = a.ResultNumber;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int heart = a.Heart;
        if (heart != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(heart, b);
        }
        List<ConsumableItem> itemInventory = a.ItemInventory;
        if (itemInventory != null) {
            List<ConsumableItem> list = itemInventory;
            using (List<ConsumableItem>.Enumerator enumerator = list.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    ConsumableItem current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
        int gameStartCount = a.GameStartCount;
        if (gameStartCount != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(gameStartCount, b);
        }
    }
    /// <summary>
    /// Mirrors the game start reader. It lazily creates the object, appends repeated field 3 to the
    /// inventory list, and skips unknown fields.
    /// </summary>
    private static BeginGameStartResponse Read(BeginGameStartResponse a, ProtoReader b)
    {
        int fieldNumber;
        while ((fieldNumber = b.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if ((object)a == null) {
                        BeginGameStartResponse beginGameStartResponse = new BeginGameStartResponse();
                        ProtoReader.NoteObject(beginGameStartResponse, b);
                        a = beginGameStartResponse;
                    }
                    a.ResultNumber = b.ReadInt32();
                    break;
                case 2:
                    if ((object)a == null) {
                        BeginGameStartResponse beginGameStartResponse2 = new BeginGameStartResponse();
                        ProtoReader.NoteObject(beginGameStartResponse2, b);
                        a = beginGameStartResponse2;
                    }
                    a.Heart = b.ReadInt32();
                    break;
                case 3: {
                        if ((object)a == null) {
                            BeginGameStartResponse beginGameStartResponse3 = new BeginGameStartResponse();
                            ProtoReader.NoteObject(beginGameStartResponse3, b);
                            a = beginGameStartResponse3;
                        }
                        List<ConsumableItem> itemInventory = a.ItemInventory;
                        List<ConsumableItem> list = itemInventory;
                        if (itemInventory == null) {
                            itemInventory = new List<ConsumableItem>();
                        }
                        // Pins the repeated field's number before the element loop. The reader
                        // consumes consecutive field 3 entries in one pass.
                        fieldNumber = b.FieldNumber;
                        do {
                            List<ConsumableItem> list2 = itemInventory;
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            ConsumableItem item = Read((ConsumableItem)null, b);
                            ProtoReader.EndSubItem(token, b);
                            list2.Add(item);
                        } while (b.TryReadFieldHeader(fieldNumber));
                        // Reassigns ItemInventory only when the list was created in this case. An
                        // existing list is filled in place.
                        list = ((object)list == (object)itemInventory) ? null : itemInventory;
                        if (list != null) {
                            a.ItemInventory = list;
                        }
                        break;
                    }
                case 4:
                    if ((object)a == null) {
                        BeginGameStartResponse beginGameStartResponse4 = new BeginGameStartResponse();
                        ProtoReader.NoteObject(beginGameStartResponse4, b);
                        a = beginGameStartResponse4;
                    }
                    a.GameStartCount = b.ReadInt32();
                    break;
                default:
                    if ((object)a == null) {
                        BeginGameStartResponse beginGameStartResponse5 = new BeginGameStartResponse();
                        ProtoReader.NoteObject(beginGameStartResponse5, b);
                        a = beginGameStartResponse5;
                    }
                    b.SkipField();
                    break;
            }
        }
        // Zero-length input still produces a default BeginGameStartResponse rather than null.
        if ((object)a == null) {
            BeginGameStartResponse beginGameStartResponse6 = new BeginGameStartResponse();
            ProtoReader.NoteObject(beginGameStartResponse6, b);
            a = beginGameStartResponse6;
        }
        return a;
    }
    /// <summary>
    /// Writes a game end result: seven integers and two optional nested objects, numbered 1 to 9.
    /// ClearScore is field 9 even though it appears after the nested objects.
    /// </summary>
    private static void Write(GameEndResponse a, ProtoWriter b)
    {
        if ((object)((object)a).GetType() != typeof(GameEndResponse)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(GameEndResponse), ((object)a).GetType());
        }
        int num = a.ResultNumber;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int heart = a.Heart;
        if (heart != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(heart, b);
        }
        // Key and Stage follow the same omit-when-zero rule. Key 0 or Stage 0 is indistinguishable
        // on the wire from not sending them.
        int key = a.Key;
        if (key != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(key, b);
        }
        int stage = a.Stage;
        if (stage != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(stage, b);
        }
        int rewardStar = a.RewardStar;
        if (rewardStar != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            ProtoWriter.WriteInt32(rewardStar, b);
        }
        int star = a.Star;
        if (star != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoWriter.WriteInt32(star, b);
        }
        // A null reward is skipped entirely. A present one is written as field 7, header 0x3A
        // (7<<3|2), with its own length-prefixed body.
        RewardItem rewardItem = a.RewardItem;
        if (rewardItem != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, b);
            SubItemToken token = ProtoWriter.StartSubItem(rewardItem, b);
            Write(rewardItem, b);
            ProtoWriter.EndSubItem(token, b);
        }
        // A null shop offer writes nothing. A non-null one becomes length-delimited field 8
        // (header 0x42) and is framed like the reward item.
        ShopTimeLimit shopTimeLimit = a.ShopTimeLimit;
        if (shopTimeLimit != null) {
            ProtoWriter.WriteFieldHeader(8, WireType.String, b);
            SubItemToken token2 = ProtoWriter.StartSubItem(shopTimeLimit, b);
            Write(shopTimeLimit, b);
            ProtoWriter.EndSubItem(token2, b);
        }
        int clearScore = a.ClearScore;
        if (clearScore != 0) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, b);
            ProtoWriter.WriteInt32(clearScore, b);
        }
    }
    /// <summary>
    /// Reads a game end result in any field order. Integer fields overwrite, while nested objects
    /// merge into what the target already holds.
    /// </summary>
    private static GameEndResponse Read(GameEndResponse a, ProtoReader b)
    {
        int fieldNumber;
        // Fields can arrive in any order, and a repeated scalar field simply overwrites. For
        // example, two field 6 entries of 2 and then 3 leave Star at 3.
        while ((fieldNumber = b.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse, b);
                        a = gameEndResponse;
                    }
                    a.ResultNumber = b.ReadInt32();
                    break;
                case 2:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse2 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse2, b);
                        a = gameEndResponse2;
                    }
                    a.Heart = b.ReadInt32();
                    break;
                case 3:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse3 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse3, b);
                        a = gameEndResponse3;
                    }
                    a.Key = b.ReadInt32();
                    break;
                case 4:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse4 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse4, b);
                        a = gameEndResponse4;
                    }
                    a.Stage = b.ReadInt32();
                    break;
                case 5:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse5 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse5, b);
                        a = gameEndResponse5;
                    }
                    a.RewardStar = b.ReadInt32();
                    break;
                case 6:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse6 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse6, b);
                        a = gameEndResponse6;
                    }
                    a.Star = b.ReadInt32();
                    break;
                case 7: {
                        if ((object)a == null) {
                            GameEndResponse gameEndResponse7 = new GameEndResponse();
                            ProtoReader.NoteObject(gameEndResponse7, b);
                            a = gameEndResponse7;
                        }
                        // The current RewardItem is passed as the read target, so a second field 7
                        // in the same payload merges into the first one instead of replacing it.
                        RewardItem rewardItem = a.RewardItem;
                        SubItemToken token = ProtoReader.StartSubItem(b);
                        RewardItem rewardItem2 = Read(rewardItem, b);
                        ProtoReader.EndSubItem(token, b);
                        RewardItem rewardItem3 = rewardItem2;
                        // The property is set only when the nested read returned an object. A
                        // prior value is otherwise kept.
                        if (rewardItem3 != null) {
                            a.RewardItem = rewardItem3;
                        }
                        break;
                    }
                case 8: {
                        if ((object)a == null) {
                            GameEndResponse gameEndResponse8 = new GameEndResponse();
                            ProtoReader.NoteObject(gameEndResponse8, b);
                            a = gameEndResponse8;
                        }
                        // Same merge-into-existing behaviour as field 7, applied to the shop
                        // offer.
                        ShopTimeLimit shopTimeLimit = a.ShopTimeLimit;
                        SubItemToken token2 = ProtoReader.StartSubItem(b);
                        ShopTimeLimit shopTimeLimit2 = Read(shopTimeLimit, b);
                        ProtoReader.EndSubItem(token2, b);
                        ShopTimeLimit shopTimeLimit3 = shopTimeLimit2;
                        if (shopTimeLimit3 != null) {
                            a.ShopTimeLimit = shopTimeLimit3;
                        }
                        break;
                    }
                case 9:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse9 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse9, b);
                        a = gameEndResponse9;
                    }
                    a.ClearScore = b.ReadInt32();
                    break;
                default:
                    if ((object)a == null) {
                        GameEndResponse gameEndResponse10 = new GameEndResponse();
                        ProtoReader.NoteObject(gameEndResponse10, b);
                        a = gameEndResponse10;
                    }
                    b.SkipField();
                    break;
            }
        }
        // Returns a default GameEndResponse for an empty payload.
        if ((object)a == null) {
            GameEndResponse gameEndResponse11 = new GameEndResponse();
            ProtoReader.NoteObject(gameEndResponse11, b);
            a = gameEndResponse11;
        }
        return a;
    }
    /// <summary>
    /// Writes a story unlock result: result, key, story type, reward list, opened chapter and
    /// story, and a delay. The fields are numbered 1 to 7.
    /// </summary>
    private static void Write(StoryOpenResponse a, ProtoWriter b)
    {
        if ((object)((object)a).GetType() != typeof(StoryOpenResponse)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(StoryOpenResponse), ((object)a).GetType());
        }
        int num = a.ResultNumber;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int key = a.Key;
        if (key != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(key, b);
        }
        StoryTypes storyType = a.StoryType;
        // The enum is sent as its underlying integer. The member with value 0 is never written and
        // reads back as the default.
        if (storyType != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32((int)storyType, b);
        }
        List<StoryReward> storyRewardList = a.StoryRewardList;
        // Rewards go out as repeated length-delimited field 4, one header per entry. A null or
        // empty list sends nothing.
        if (storyRewardList != null) {
            List<StoryReward> list = storyRewardList;
            using (List<StoryReward>.Enumerator enumerator = list.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    StoryReward current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
        int openChapterId = a.OpenChapterId;
        if (openChapterId != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            ProtoWriter.WriteInt32(openChapterId, b);
        }
        int openStoryId = a.OpenStoryId;
        if (openStoryId != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoWriter.WriteInt32(openStoryId, b);
        }
        TimeSpan delayInterval = a.DelayInterval;
        // A zero delay is omitted. A non-zero delay uses the length-delimited wire type because
        // BclHelpers writes a TimeSpan as its own small nested message rather than a single
        // varint.
        if (delayInterval != TimeSpan.Zero) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, b);
            BclHelpers.WriteTimeSpan(delayInterval, b);
        }
    }
    /// <summary>
    /// Reads a story unlock result, with the same lazy creation and skip-unknown handling as the
    /// other readers.
    /// </summary>
    private static StoryOpenResponse Read(StoryOpenResponse a, ProtoReader b)
    {
        int fieldNumber;
        while ((fieldNumber = b.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if ((object)a == null) {
                        StoryOpenResponse storyOpenResponse = new StoryOpenResponse();
                        ProtoReader.NoteObject(storyOpenResponse, b);
                        a = storyOpenResponse;
                    }
                    a.ResultNumber = b.ReadInt32();
                    break;
                case 2:
                    if ((object)a == null) {
                        StoryOpenResponse storyOpenResponse2 = new StoryOpenResponse();
                        ProtoReader.NoteObject(storyOpenResponse2, b);
                        a = storyOpenResponse2;
                    }
                    a.Key = b.ReadInt32();
                    break;
                case 3:
                    if ((object)a == null) {
                        StoryOpenResponse storyOpenResponse3 = new StoryOpenResponse();
                        ProtoReader.NoteObject(storyOpenResponse3, b);
                        a = storyOpenResponse3;
                    }
                    // The cast does not check the value. An integer with no matching StoryTypes
                    // name is stored as-is.
                    a.StoryType = (StoryTypes)b.ReadInt32();
                    break;
                case 4: {
                        if ((object)a == null) {
                            StoryOpenResponse storyOpenResponse4 = new StoryOpenResponse();
                            ProtoReader.NoteObject(storyOpenResponse4, b);
                            a = storyOpenResponse4;
                        }
                        List<StoryReward> storyRewardList = a.StoryRewardList;
                        List<StoryReward> list = storyRewardList;
                        if (storyRewardList == null) {
                            storyRewardList = new List<StoryReward>();
                        }
                        // The repeated rewards field is read like the item inventory: consecutive
                        // field 4 entries are consumed in one loop.
                        fieldNumber = b.FieldNumber;
                        do {
                            List<StoryReward> list2 = storyRewardList;
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            StoryReward item = Read((StoryReward)null, b);
                            ProtoReader.EndSubItem(token, b);
                            list2.Add(item);
                        } while (b.TryReadFieldHeader(fieldNumber));
                        // The reward list is reassigned only when it was created during this read.
                        // Otherwise entries are appended to the existing list.
                        list = ((object)list == (object)storyRewardList) ? null : storyRewardList;
                        if (list != null) {
                            a.StoryRewardList = list;
                        }
                        break;
                    }
                case 5:
                    if ((object)a == null) {
                        StoryOpenResponse storyOpenResponse5 = new StoryOpenResponse();
                        ProtoReader.NoteObject(storyOpenResponse5, b);
                        a = storyOpenResponse5;
                    }
                    a.OpenChapterId = b.ReadInt32();
                    break;
                case 6:
                    if ((object)a == null) {
                        StoryOpenResponse storyOpenResponse6 = new StoryOpenResponse();
                        ProtoReader.NoteObject(storyOpenResponse6, b);
                        a = storyOpenResponse6;
                    }
                    a.OpenStoryId = b.ReadInt32();
                    break;
                case 7: {
                        if ((object)a == null) {
                            StoryOpenResponse storyOpenResponse7 = new StoryOpenResponse();
                            ProtoReader.NoteObject(storyOpenResponse7, b);
                            a = storyOpenResponse7;
                        }
                        // Decodes the nested TimeSpan message written by WriteTimeSpan and
                        // overwrites DelayInterval. The framing is handled inside the helper.
                        TimeSpan delayInterval = BclHelpers.ReadTimeSpan(b);
                        a.DelayInterval = delayInterval;
                        break;
                    }
                default:
                    if ((object)a == null) {
                        StoryOpenResponse storyOpenResponse8 = new StoryOpenResponse();
                        ProtoReader.NoteObject(storyOpenResponse8, b);
                        a = storyOpenResponse8;
                    }
                    b.SkipField();
                    break;
            }
        }
        // A payload with no fields still returns a default StoryOpenResponse.
        if ((object)a == null) {
            StoryOpenResponse storyOpenResponse9 = new StoryOpenResponse();
            ProtoReader.NoteObject(storyOpenResponse9, b);
            a = storyOpenResponse9;
        }
        return a;
    }
    /// <summary>
    /// Writes an inventory listing with only fields 1 to 3. It matches the first three fields of
    /// the game start results, so those readers can read this payload with GameStartCount left at
    /// 0.
    /// </summary>
    private static void Write(UserItemInventoryResponse a, ProtoWriter b)
    {
        if ((object)((object)a).GetType() != typeof(UserItemInventoryResponse)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserItemInventoryResponse), ((object)a).GetType());
        }
        int num = a.ResultNumber;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int heart = a.Heart;
        if (heart != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(heart, b);
        }
        // Each inventory entry is written as repeated field 3, using the same per-element framing
        // as the game start writers.
        List<ConsumableItem> itemInventory = a.ItemInventory;
        if (itemInventory != null) {
            List<ConsumableItem> list = itemInventory;
            using (List<ConsumableItem>.Enumerator enumerator = list.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    ConsumableItem current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
    }
}
