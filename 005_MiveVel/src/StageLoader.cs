/*
 * Moves a level between its stored form, a Data_Level of row-major BlockData cells, and the live
 * board. LoadLevel keeps the level, hands it to BoardData, lays out bricks and tiles, converts
 * each cell to a BrickData, then runs the board's colour and hint checks, shuffling when CheckHint
 * fails. SaveLevel writes the board back into that same Data_Level, saves it as JSON and puts the
 * stage and score in PlayerPrefs, so it needs LoadLevel to have run first. ToBlockData mirrors
 * ToBrickData for every kind both know.
 */
using System.Collections.Generic;
using Puzzle_Data;
using UnityEngine;

// 레벨 데이터 <-> 보드
public class StageLoader : MonoBehaviour
{
    public static StageLoader Instance;

    /// <summary>
    /// The level last loaded; SaveLevel overwrites this same object.
    /// </summary>
    private Data_Level level;

    void Awake()
    {
        Instance = this;
    }

    //레벨을 보드에 올림
    public void LoadLevel(Data_Level data)
    {
        level = data;
        BoardData.SetData(data);

        // Indexes of the colours the level allows, e.g. flags [true, false, true] give [0, 2].
        BoardData.EnabledBlockColorIndex = new List<int>();
        for (int i = 0; i < data.Enable_BlockNormalType.Count; i++)
        {
            if (data.Enable_BlockNormalType[i])
            {
                BoardData.EnabledBlockColorIndex.Add(i);
            }
        }

        // Bricks and tiles are laid out before the loop below, which reads each cell through
        // BoardData.GetBlock.
        BlockBoard.Instance.Sort(data.column, data.row);
        TileBoard.Instance.SetTiles(data);

        // Marks the cells whose colour the level leaves open (BLOCK_NORMAL_TYPE_NONE).
        BoardData.RandomColor = new Grid(data.column, data.row);
        for (int y = 0; y < data.row; y++)
        {
            for (int x = 0; x < data.column; x++)
            {
                // Cell (x, y) sits at y * column + x, e.g. (2, 1) on a 7-wide board is index 9.
                BlockData block = data.List_Block[y * data.column + x];
                BoardData.RandomColor.Add(x, y, block.Block_NormalType == Common.BLOCK_NORMAL_TYPE_NONE);

                Brick b = BoardData.GetBlock(x, y);
                b.SetBlockData(ToBrickData(block));
                b.RefreshSprite();
            }
        }

        //무작위 색이 처음부터 맞춰져 있으면 다시 뽑기
        BlockBoard.Instance.CheckColor();
        if (!BlockBoard.Instance.CheckHint())
        {
            BlockBoard.Instance.Shuffle(true);
        }
    }

    //진행 중인 레벨 저장 (Bridge_PuzzleData.GetStageData 가 이어서 읽음)
    public void SaveLevel()
    {
        // Moves left go into Count_Chance, so the saved level carries them.
        level.Count_Chance = BoardData.Turn.Get_value();
        // Cells are rebuilt from the live board in the same row-major order that LoadLevel reads.
        level.List_Block = new List<BlockData>();
        for (int y = 0; y < level.row; y++)
        {
            for (int x = 0; x < level.column; x++)
            {
                level.List_Block.Add(ToBlockData(BoardData.GetBlock(x, y), BoardData.GetTile(x, y)));
            }
        }

        SmallFeature_Extensions.SaveJson_string(level, Const.SavePuzzlePath(), true);
        PlayerPrefs.SetInt(Const.User_Key.SaveStage.GetDescription(), UserInfo.Puzzle_Select_Stage);
        PlayerPrefs.SetInt(Const.User_Key.SaveScore.GetDescription(), ComboScore.Score.Get_value());
    }

    private BrickData ToBrickData(BlockData block)
    {
        BrickData data = new BrickData();

        // Tile kind decides first: a NULL or Pass cell carries no block, whatever Block_kind says.
        switch (block.Tile_kind)
        {
            case Tile_Puzzle.Tile_Kind.NULL:
                data.Type = BlockType.NONE;
                return data;
            case Tile_Puzzle.Tile_Kind.Pass:
                data.Type = BlockType.PASS;
                return data;
        }

        switch (block.Block_kind)
        {
            case Block.Block_Kind.Box:
                data.Type = BlockType.STONE;
                // Block_hp counts from 0 and BlockLevel from 1, so hp 0 gives level 1 and hp 2
                // gives level 3.
                data.BlockLevel = block.Block_hp + 1;
                return data;
            case Block.Block_Kind.NoneBlock:
                data.Type = BlockType.CAKE;
                data.BlockLevel = block.Block_hp + 1;
                return data;
            case Block.Block_Kind.Ribbon:
                data.Type = BlockType.SEED;
                return data;
            // Ice and vine only add a cover and fall through, so the block under them is still
            // read from the colour and special fields.
            case Block.Block_Kind.Ice:
                data.Cover = CoverType.ICE;
                data.CoverLevel = block.Block_hp + 1;
                break;
            case Block.Block_Kind.Vine:
                data.Cover = CoverType.VINE;
                data.CoverLevel = block.Block_hp + 1;
                break;
        }

        // BLOCK_NORMAL_TYPE_NULL marks an empty cell; BLOCK_NORMAL_TYPE_NONE, checked below, marks
        // a block whose colour is drawn at random.
        if (block.Block_NormalType == Common.BLOCK_NORMAL_TYPE_NULL)
        {
            data.Type = BlockType.EMPTY;
            return data;
        }

        switch (block.Block_SpecialType)
        {
            case Common.BLOCK_SPECIAL_RAINBOW:
                data.Type = BlockType.RAINBOW;
                break;
            case Common.OPTION_BOMB:
                data.Type = BlockType.BOMB;
                break;
            case Common.OPTION_LINE0:
                data.Type = BlockType.LINE_HORIZONTAL;
                break;
            case Common.OPTION_LINE1:
                data.Type = BlockType.LINE_VERTICAL;
                break;
            // Any special type not listed gives a plain NORMAL block.
            default:
                data.Type = BlockType.NORMAL;
                break;
        }

        if (block.Block_NormalType == Common.BLOCK_NORMAL_TYPE_NONE)
        {
            data.Color = (BlockColor)BoardData.GetRandomColor();
        }
        else
        {
            data.Color = (BlockColor)block.Block_NormalType;
        }
        // Coloured blocks are read as level 1; only stone and cake take higher levels.
        data.BlockLevel = 1;
        return data;
    }

    private BlockData ToBlockData(Brick brick, Tile tile)
    {
        BlockData block = new BlockData();

        switch (tile.Type)
        {
            case TileType.BOX:
                block.Tile_kind = Tile_Puzzle.Tile_Kind.Decrease;
                block.Tile_hp = tile.Level;
                break;
            case TileType.NONE:
                // A NONE tile is written as Pass when the brick is a PASS cell, else NULL, so both
                // load back the same way.
                block.Tile_kind = brick.Data.Type == BlockType.PASS ? Tile_Puzzle.Tile_Kind.Pass : Tile_Puzzle.Tile_Kind.NULL;
                return block;
        }

        BrickData data = brick.Data;
        switch (data.Type)
        {
            case BlockType.STONE:
                block.Block_kind = Block.Block_Kind.Box;
                // Level back to hp: level 3 saves as hp 2.
                block.Block_hp = data.BlockLevel - 1;
                return block;
            case BlockType.CAKE:
                block.Block_kind = Block.Block_Kind.NoneBlock;
                block.Block_hp = data.BlockLevel - 1;
                return block;
            case BlockType.SEED:
                block.Block_kind = Block.Block_Kind.Ribbon;
                return block;
            case BlockType.RAINBOW:
                block.Block_SpecialType = Common.BLOCK_SPECIAL_RAINBOW;
                break;
            case BlockType.BOMB:
                block.Block_SpecialType = Common.OPTION_BOMB;
                break;
            case BlockType.LINE_HORIZONTAL:
                block.Block_SpecialType = Common.OPTION_LINE0;
                break;
            case BlockType.LINE_VERTICAL:
                block.Block_SpecialType = Common.OPTION_LINE1;
                break;
        }

        // A cover goes into Block_kind while Block_SpecialType keeps what was set above, the same
        // fields ToBrickData reads.
        if (data.CoverLevel > 0)
        {
            block.Block_kind = data.Cover == CoverType.ICE ? Block.Block_Kind.Ice : Block.Block_Kind.Vine;
            block.Block_hp = data.CoverLevel - 1;
        }

        if (data.Type == BlockType.EMPTY)
        {
            block.Block_NormalType = Common.BLOCK_NORMAL_TYPE_NULL;
        }
        else
        {
            // A colour drawn at random on load is saved as that colour, so a reloaded level keeps
            // it instead of drawing again.
            block.Block_NormalType = data.Color == BlockColor.NONE ? Common.BLOCK_NORMAL_TYPE_NONE : (int)data.Color;
        }
        return block;
    }
}
