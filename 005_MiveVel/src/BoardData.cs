/*
 * Keeps static board-wide state for one puzzle level: the brick, tile and drop-path grids, the
 * mission manager, the move counter and a pool of reusable block objects. SetData must run first,
 * because it builds MissionManager, Turn and the per-color mission lookups that the other members
 * read. CreateNewBlock and CreateEmptyBlock take objects from BlocksPool. Crushed objects gather
 * in BlocksCrushed until Recycle moves them back. The color helpers re-draw a color while
 * ColorMatch reports that placing it at a cell would complete a line of three.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiveVel.Observer;

public class BoardData
{
    public static BoardState State = BoardState.BUSY;

    public static int BlockWorkStep;

    public static int UserActionStep;

    public static int X = 9, Y = 9;

    /// <summary>
    /// RandomColor is read as a grid of boxed bools by GetRandomColor(x, y, color), and each cell
    /// decides whether that cell's given color may be replaced.
    /// </summary>
    public static Grid BoardGrid, TileGrid, PathGrid, RandomColor;

    public static HintData hintData;


    public static MissionManager MissionManager;

    /// <summary>
    /// Indexed by color value 0..6. An entry is true when the level has the matching Blocks_Normal_
    /// mission. SetData fills it.
    /// </summary>
    private static bool[] missionContainsBlock = new bool[7];

    /// <summary>
    /// Holds the mission icon transforms, one per color index. They are taken from the first seven
    /// children of the UI mission group and serve as fly-to targets for crushed blocks.
    /// </summary>
    private static Transform[] missionPosition = new Transform[7];

    public static List<Vector2> SeedClearPosition = new List<Vector2>();


    /// <summary>
    /// Holds the color indices allowed to spawn. Every random color helper draws from it, and
    /// GetRandomColor assumes the values lie in 0..6.
    /// </summary>
    public static List<int> EnabledBlockColorIndex;

    public static List<GameObject> BlocksCrushed = new List<GameObject>();

    public static List<GameObject> BlocksPool = new List<GameObject>();

    public static Subject<int> Turn;

    /// <summary>
    /// Maps a column to how many blocks have spawned in it. The value becomes the new block's y, so
    /// blocks spawned in one column stack at y 1, 2, 3 above the board. Nothing in this class
    /// resets it.
    /// </summary>
    public static Dictionary<int, int> NewBlockPosition = new Dictionary<int, int>();

    public static int AddChanceCount;

    public static int BonusTurn;

    public static int BonusBlock;
    
    private static int score;

    public static int SeedCount;

    /// <summary>
    /// While true, the next GetRandomData asks MissionManager again whether seeds may spawn.
    /// Brick.SetBlockData sets it after every seed, so the answer is recomputed with the new
    /// SeedCount.
    /// </summary>
    public static bool NeedToRefreshSeed = true;

    /// <summary>
    /// Cached answer from MissionManager.IsCreateMissionItem. It is reused until NeedToRefreshSeed
    /// is set again.
    /// </summary>
    private static bool createSeed;

    public static Brick HammerBlock;

    public static void SetData(Puzzle_Data.Data_Level Data_level)
    {
        MissionManager = new MissionManager(ref Data_level);

        // Enum.Parse throws if any Blocks_Normal_0 through Blocks_Normal_6 name is absent from
        // Mission_Type.
        for (int i = 0; i < missionContainsBlock.Length; i++)
        {
            string name = string.Format("Blocks_Normal_{0}", i);
            Puzzle_Data.Mission_Type res = (Puzzle_Data.Mission_Type)Enum.Parse(typeof(Puzzle_Data.Mission_Type), name);
            missionContainsBlock[i] = MissionManager.missions.ContainsKey(res);
        }

        // The canvas is looked up by name, and its mission group needs at least seven children or
        // GetChild throws.
        Transform group = GameObject.Find("Canvas_PuzzleUI").GetComponent<PuzzleBoard_UI>().Mission_Group;
        for (int i = 0; i < missionPosition.Length; i++)
        {
            missionPosition[i] = group.GetChild(i);
        }
        // Positions are cleared first so that a previous level's seed targets do not carry over.
        SeedClearPosition.Clear();
        foreach (var sp in Data_level.mission_data.Clear_Items_Position)
        {
            SeedClearPosition.Add(new Vector2(sp.x, sp.y));
        }

        Turn = new Subject<int>(0, StaticID.Level_Move_Count);
        Turn.Set_value(Data_level.Count_Chance);
        Debug.Log("Data_level.Count_Chance " + Data_level.Count_Chance);
        NeedToRefreshSeed = true;

        // A saved continue count is kept only when a saved puzzle is being resumed. Otherwise the
        // count is zeroed and the zero is written back, so a stale value cannot reappear on a
        // later load.
        int cnt = PlayerPrefs.GetInt(Const.User_Key.SaveContinueCount.GetDescription());
        if (cnt != 0 && UserInfo.SavePuzzle)
        {
            AddChanceCount = cnt;
        }
        else
        {
            AddChanceCount = 0;
            PlayerPrefs.SetInt(Const.User_Key.SaveContinueCount.GetDescription(), AddChanceCount);
        }
        BonusTurn = 0;
        BonusBlock = 0;
        SeedCount = 0;
    }

    /// <summary>
    /// Lowers the Turn value by one on each call. No lower bound is applied here.
    /// </summary>
    public static void MoveCountUp()
    {
        Turn.Set_value(Turn.Get_value() - 1);
    }

    public static Brick GetBlock(int x, int y)
    {
        return (Brick)BoardGrid.Get(x, y);
    }

    public static void AddBlock(Brick block)
    {
        BoardGrid.Add(block.X, block.Y, block);
    }

    /// <summary>
    /// Every crushed object goes back into the pool, and the crushed list is then emptied, so each
    /// object is pooled once per call. Brick.Hit keeps duplicates out of BlocksCrushed.
    /// </summary>
    public static void Recycle()
    {
        Debug.Log("BlocksCrushed Count : " + BlocksCrushed.Count);
        Debug.Log("BlocksPool Count : " + BlocksPool.Count);

        foreach (var gameObject in BlocksCrushed)
        {
            BlocksPool.Add(gameObject);
        }
        BlocksCrushed.Clear();
    }

    public static Tile GetTile(int x, int y)
    {
        return (Tile)TileGrid.Get(x, y);
    }

    public static BrickData GetRandomData()
    {
        BrickData data = new BrickData();

        if (NeedToRefreshSeed)
        {
            NeedToRefreshSeed = false;
            createSeed = MissionManager.IsCreateMissionItem(SeedCount);
        }
        // When seeds are allowed, each spawn has a 7.5% chance, roughly one in thirteen, of being
        // a seed. Seeds get no color, because SetBlockData forces NONE.
        if (createSeed && UnityEngine.Random.Range(0f, 1f) < 0.075f)
        {
            data.Type = BlockType.SEED;
        }
        else
        {
            data.Type = BlockType.NORMAL;
            data.Color = (BlockColor)GetRandomColor();
            data.BlockLevel = 1;
        }

        return data;
    }
    
    /// <summary>
    /// Below 5 bonus blocks, the color comes only from the enabled colors. Each further 5 bonus
    /// blocks widens the range by one unused color, up to 7 in total. For example, with enabled
    /// colors [0,2,3,5] and BonusBlock 10, max is clamp(4+2, 4, 7) = 6. Index 4 then maps to unused
    /// color 1, and index 5 maps to unused color 4.
    /// </summary>
    public static int GetRandomColor()
    {
        if (BonusBlock < 5)
        {
            return EnabledBlockColorIndex[UnityEngine.Random.Range(0, EnabledBlockColorIndex.Count)];
        }

        int max = Mathf.Clamp(EnabledBlockColorIndex.Count + (BonusBlock / 5), EnabledBlockColorIndex.Count, 7);
        
        int index = UnityEngine.Random.Range(0, max);
        if (index < EnabledBlockColorIndex.Count)
        {
            return EnabledBlockColorIndex[index];
        }
        index -= EnabledBlockColorIndex.Count;
        for (int c = 0; c < 7; c++)
        {
            // The postfix decrement compares before subtracting, so the index-th color missing
            // from the enabled list is returned.
            if (!EnabledBlockColorIndex.Contains(c) && index-- == 0)
            {
                return c;
            }
        }
        // Reached only when the enabled list holds duplicates or values outside 0..6, which leaves
        // fewer unused colors than the drawn index needs.
        return EnabledBlockColorIndex[UnityEngine.Random.Range(0, EnabledBlockColorIndex.Count)];
    }

    /// <summary>
    /// Keeps drawing until ColorMatch is false, so it returns only once some enabled color fits the
    /// cell without forming a line.
    /// </summary>
    public static int GetRandomColor(int x, int y)
    {
        int color = EnabledBlockColorIndex[UnityEngine.Random.Range(0, EnabledBlockColorIndex.Count)];
        while (ColorMatch(x, y, (BlockColor)color))
        {
            color = EnabledBlockColorIndex[UnityEngine.Random.Range(0, EnabledBlockColorIndex.Count)];
        }
        return color;
    }

    /// <summary>
    /// If the RandomColor cell is false, the given color is returned even if it matches. Otherwise
    /// the given color is kept unless it would match, and only then is it re-drawn.
    /// </summary>
    public static int GetRandomColor(int x, int y, BlockColor color)
    {
        if (!(bool)RandomColor.Get(x, y))
        {
            return (int)color;
        }
        int randomColor = (int)color;
        while (ColorMatch(x, y, (BlockColor)randomColor))
        {
            randomColor = EnabledBlockColorIndex[UnityEngine.Random.Range(0, EnabledBlockColorIndex.Count)];
        }
        return randomColor;
    }

    public static bool ContainsSeedMission()
    {
        return MissionManager.missions.ContainsKey(Puzzle_Data.Mission_Type.Mission_Item_Drop);
    }

    public static bool ContainsBlockMission(BlockColor color)
    {
        if (color == BlockColor.NONE)
        {
            return false;
        }

        return missionContainsBlock[(int)color];
    }

    public static Vector2 MissionPosition(BlockColor color)
    {
        return (Vector2)missionPosition[(int)color].position;
    }

    /// <summary>
    /// Tests the six ways the cell could complete a line of three: two bricks beyond it in each of
    /// the four directions, or the cell in the middle horizontally or vertically. For example, if
    /// the left and left-left bricks are red and color is red, the result is true. Neighbors up to
    /// two cells away are read.
    /// </summary>
    private static bool ColorMatch(int x, int y, BlockColor color)
    {
        Brick me = GetBlock(x, y);
        Brick left = GetBlock(x - 1, y);
        Brick leftLeft = GetBlock(x - 2, y);
        Brick down = GetBlock(x, y - 1);
        Brick downDown = GetBlock(x, y - 2);
        Brick right = GetBlock(x + 1, y);
        Brick rightRight = GetBlock(x + 2, y);
        Brick up = GetBlock(x, y + 1);
        Brick upUp = GetBlock(x, y + 2);

        if (MatchColor(color, left) && MatchColor(color, leftLeft))
        {
            return true;
        }

        if (MatchColor(color, down) && MatchColor(color, downDown))
        {
            return true;
        }

        if (MatchColor(color, right) && MatchColor(color, rightRight))
        {
            return true;
        }

        if (MatchColor(color, up) && MatchColor(color, upUp))
        {
            return true;
        }

        if (MatchColor(color, left) && MatchColor(color, right))
        {
            return true;
        }

        if (MatchColor(color, down) && MatchColor(color, up))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Two bricks match only when both exist, both have data, both can match and their colors are
    /// equal.
    /// </summary>
    public static bool MatchColor(Brick b1, Brick b2)
    {
        if (b1 != null && b2 != null && b1.Data != null && b2.Data != null)
        {
            if (b1.CanMatch() && b2.CanMatch() && b1.Data.Color == b2.Data.Color)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A missing brick, a brick without data or a type that cannot match never equals the color.
    /// </summary>
    public static bool MatchColor(BlockColor color, Brick block)
    {
        if (block != null && block.Data != null && block.CanMatch())
        {
            if (color == block.Data.Color)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Advances this column's spawn count before placing the brick, so the first brick in a column
    /// lands at y = 1. Board rows sit at negative y, because Co_Drop targets -row.
    /// </summary>
    public static Brick CreateNewBlock(int x)
    {
        if (!NewBlockPosition.ContainsKey(x))
        {
            int pos = 0;
            NewBlockPosition.Add(x, pos);
        }
        NewBlockPosition[x]++;

        // An empty pool is refilled by instantiating the Block prefab under the board's Pool
        // child, so index 0 always exists afterwards.
        if (BlocksPool.Count == 0)
        {
            GameObject newGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Block"));
            newGameObject.transform.parent = BlockBoard.Instance.transform.Find("Pool");
            BlocksPool.Add(newGameObject);
        }

        Brick newBlock = BlocksPool[0].GetComponent<Brick>();
        BlocksPool[0].SetActive(true);

        // SetBlockData runs after GetRandomData so that a seed is counted and forces the seed
        // decision to refresh.
        BrickData data = GetRandomData();
        newBlock.SetBlockData(data);
        newBlock.RefreshSprite();
        newBlock.transform.position = new Vector2(x, NewBlockPosition[x]);
        // The pooled object is removed only after setup, because index 0 is read until then.
        BlocksPool.RemoveAt(0);

        newBlock.Init();
        return newBlock;
    }

    /// <summary>
    /// Unlike CreateNewBlock, this sets neither a position nor the sprites, and it leaves the
    /// column spawn counts untouched.
    /// </summary>
    public static Brick CreateEmptyBlock()
    {
        if (BlocksPool.Count == 0)
        {
            GameObject newGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Block"));
            newGameObject.transform.parent = BlockBoard.Instance.transform.Find("Pool");
            BlocksPool.Add(newGameObject);
        }

        Brick newBlock = BlocksPool[0].GetComponent<Brick>();
        BrickData data = new BrickData();
        data.Color = BlockColor.NONE;
        data.Type = BlockType.EMPTY;
        newBlock.SetBlockData(data);
        BlocksPool[0].SetActive(true);
        BlocksPool.RemoveAt(0);

        newBlock.Init();
        return newBlock;
    }
}
