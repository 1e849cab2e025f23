/*
 * Keys for the values shared through ObserverManager: currency counts, update progress, in-game
 * items, moves, score and one key per mission kind. The members take plain numbers in order from
 * 0, not Mission_Type's bit values.
 */
using System.ComponentModel;

// ObserverManager 속성 이름. Description 은 Enum.Parse 로 되돌리므로 이름과 같아야 함.
public enum StaticID
{
    [Description("CONSUMER_STAR")] CONSUMER_STAR,
    [Description("CONSUMER_KEY")] CONSUMER_KEY,
    [Description("CONSUMER_HEART")] CONSUMER_HEART,

    [Description("UPDATE_STATE")] UPDATE_STATE,
    [Description("UPDATE_FILENAME")] UPDATE_FILENAME,
    [Description("UPDATE_COUNT")] UPDATE_COUNT,
    [Description("UPDATE_STATE_VALUE")] UPDATE_STATE_VALUE,

    [Description("INGAME_ITEM_BLOCKBREAK")] INGAME_ITEM_BLOCKBREAK,
    [Description("INGAME_ITEM_BOARDSUFFLE")] INGAME_ITEM_BOARDSUFFLE,

    [Description("Level_Move_Count")] Level_Move_Count,
    [Description("Combo_Score")] Combo_Score,

    // Puzzle_Data.Mission_Type 과 같은 이름
    [Description("Blocks_Normal_0")] Blocks_Normal_0,
    [Description("Blocks_Normal_1")] Blocks_Normal_1,
    [Description("Blocks_Normal_2")] Blocks_Normal_2,
    [Description("Blocks_Normal_3")] Blocks_Normal_3,
    [Description("Blocks_Normal_4")] Blocks_Normal_4,
    [Description("Blocks_Normal_5")] Blocks_Normal_5,
    [Description("Blocks_Normal_6")] Blocks_Normal_6,
    [Description("Blocks_Normal_7")] Blocks_Normal_7,
    /// <summary>
    /// Only the names match Mission_Type: here Mission_Ice is 19, there it is 1 &lt;&lt; 8 = 256,
    /// so the two convert by name, not by number.
    /// </summary>
    [Description("Mission_Ice")] Mission_Ice,
    [Description("Mission_Vine")] Mission_Vine,
    [Description("Mission_Box")] Mission_Box,
    [Description("Mission_NoneBlock")] Mission_NoneBlock,
    [Description("Mission_Tile_Break")] Mission_Tile_Break,
    /// <summary>
    /// The last member, number 24.
    /// </summary>
    [Description("Mission_Item_Drop")] Mission_Item_Drop,
}
