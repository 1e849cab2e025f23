// The puzzle board's rules: a stage from the puzzle-data asset bundle, loaded and played as the puzzle scene joins
// the classes. PuzzleManager_CL gets the level through Bridge_PuzzleData and StageLoader puts it on BlockBoard; the
// game starts as Puzzle_StartPopup starts it; moves are mouse drags that BoardController reads. Stage 1 has fixed
// colours (005_MiveVel/Assets/PuzzleData/make_levels.py), so the swaps below are known matches or not.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using Puzzle_Data;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads stage 1 of the puzzle onto a scene built by hand and checks its rules by dragging the
/// mouse. The constructor resets the engine host and points it at the game's Assets folder and at a
/// new temporary persistent folder. It zips the puzzle data, puzzle texture and DB bundles into an
/// "English" folder there, then waits until the game DB opens. Each test calls StartStage, which
/// builds the objects the puzzle classes look up, waits until BoardData.BoardGrid changes, then
/// starts the game. Swap turns two board cells into a drag, and Cells lists the 7 by 7 cells the
/// tests check. Dispose resets the host and deletes the folder.
/// </summary>
[Collection("Engine")]
public class PuzzleTests : IDisposable
{
    /// <summary>
    /// Two folders above this source file's folder is the repository root, so the tests find the
    /// game's Assets and the stubs folder wherever the checkout sits.
    /// </summary>
    static readonly string Repo = Path.GetFullPath(Path.Combine(SourceDir(), "..", ".."));
    /// <summary>
    /// The compiler fills file with this source file's path when the caller passes nothing.
    /// </summary>
    static string SourceDir([CallerFilePath] string file = "") => Path.GetDirectoryName(file);

    /// <summary>
    /// A fresh folder name for each test instance (a Guid formatted "N" is 32 hex digits without
    /// dashes), so saved state and bundles never carry over from one test to another.
    /// </summary>
    readonly string persistent = Path.Combine(Path.GetTempPath(), "puzzle-tests-" + Guid.NewGuid().ToString("N"));

    public PuzzleTests()
    {
        Host.Reset();
        Host.EchoLog = false;
        Host.AssetsRoot = Path.Combine(Repo, "005_MiveVel", "Assets");
        Host.PersistentDataPath = persistent;
        // A fixed seed makes Unity's random draws repeat from run to run.
        UnityEngine.Random.InitState(6);

        // the bundles as the downloader leaves them, <persistent>/<language>/<bundle> (the server sends each folder as a zip)
        PlayerPrefs.SetString(Const.User_Key.Language.GetDescription(), "English");
        Directory.CreateDirectory(Path.Combine(persistent, "English"));
        // The loop below reads the DB bundle's name from DataBox.DEV_DATA, after DataBox is
        // initialized.
        DataBox.Initialize_DataBox();
        // Each bundle folder becomes a zip file named as the bundle itself, with no extension,
        // under <persistent>/English.
        foreach (string bundle in new[] { Const.PuzzleData_BundleName(1), Const.AssetBundles.Puzzle_Texture.GetDescription(), DataBox.DEV_DATA.DB_ASSET_NAME })
            ZipFile.CreateFromDirectory(Path.Combine(Repo, "stubs", "GameServer", "www", "_any", "contents", "_any", bundle),
                Path.Combine(persistent, "English", bundle));

        // null means the callback has not run yet; the assert fails both when the wait runs out
        // and when the DB reports a failed open.
        bool? db = null;
        DB.Initialize(ok => db = ok);
        Assert.True(Host.RunUntil(() => db != null, 100) && db == true, "the game DB opens");
    }

    public void Dispose()
    {
        Host.Reset();
        // An IOException while deleting, for example from a file still held open, is swallowed so
        // it cannot fail a test whose asserts already passed.
        try { Directory.Delete(persistent, true); } catch (IOException) { }
    }

    [Fact]
    public void A_swap_that_matches_crushes_the_line_refills_and_counts_the_move()
    {
        StartStage(1);
        // The three bricks expected to form the line are taken as references before the swap:
        // (5,3), the moved brick now at (4,4), and (5,5).
        Brick[] line = { BoardData.GetBlock(5, 3), BoardData.GetBlock(4, 4), BoardData.GetBlock(5, 5) };

        Swap(4, 4, 5, 4);   // colour 1 into column 5 between two of colour 1

        Assert.True(Host.RunUntil(() => BoardData.State == BoardState.IDLE, 900), "the board settles");
        // The stage starts with 20 turns, as the roll-back test shows, and a swap that matches
        // uses one.
        Assert.Equal(19, BoardData.Turn.Get_value());
        Assert.True(ComboScore.Score.Get_value() > 0);
        var onBoard = Cells().Select(c => BoardData.GetBlock(c.x, c.y)).ToList();
        // No brick object of the crushed line remains on the board, and every checked cell is
        // filled again.
        Assert.DoesNotContain(onBoard, b => line.Contains(b));
        Assert.All(onBoard, b => Assert.False(b.IsEmpty()));
    }

    [Fact]
    public void A_swap_that_does_not_match_rolls_back()
    {
        StartStage(1);
        Brick a = BoardData.GetBlock(0, 0), b = BoardData.GetBlock(1, 0);

        Swap(0, 0, 1, 0);

        Assert.True(Host.RunUntil(() => BoardData.State == BoardState.IDLE, 300));
        // Assert.Same checks that the very same objects are back in their cells, not equal copies.
        Assert.Same(a, BoardData.GetBlock(0, 0));
        Assert.Same(b, BoardData.GetBlock(1, 0));
        // Cell (x,y) sits at world (x,-y), so b back at (1,0,0) means the roll-back also moved it
        // back on screen.
        Assert.Equal(new Vector3(1, 0, 0), b.transform.position);
        // A swap that rolls back does not use a turn.
        Assert.Equal(20, BoardData.Turn.Get_value());
    }

    [Fact]
    public void Four_in_a_row_makes_a_line_block_where_the_moved_block_lands()
    {
        StartStage(1);

        Swap(2, 5, 2, 6);   // colour 2 into the bottom row: 2 2 _ 2

        // The wait ends once the brick at (2,6) has turned into a horizontal line block.
        Assert.True(Host.RunUntil(() => BoardData.GetBlock(2, 6).Data.Type == BlockType.LINE_HORIZONTAL, 60), "a line block at (2,6)");
        Assert.Equal(BlockColor.COLOR_2, BoardData.GetBlock(2, 6).Data.Color);
    }

    [Fact]
    public void The_level_in_play_is_saved_after_a_move_and_resumed_from_the_save()
    {
        StartStage(1);
        Swap(4, 4, 5, 4);
        Assert.True(Host.RunUntil(() => BoardData.State == BoardState.IDLE, 900));

        // StartStage set SavePuzzle to false. With it set to true, GetStageData is expected to
        // hand back the level saved after the move. The callback has to run before GetStageData
        // returns, because the next line checks its result at once.
        UserInfo.SavePuzzle = true;
        Data_Level resumed = null;
        Bridge_PuzzleData.GetStageData(1, (data, regame) => resumed = data);

        Assert.NotNull(resumed);
        // 20 turns minus the one move.
        Assert.Equal(19, resumed.Count_Chance);
        Assert.Equal(BoardData.MissionManager.mission_data.Mission_Counts, resumed.mission_data.Mission_Counts);
        foreach (var (x, y) in Cells())
            Assert.Equal((int)BoardData.GetBlock(x, y).Data.Color, resumed.List_Block[y * 7 + x].Block_NormalType);
    }

    // ---- the puzzle scene ----

    /// <summary>Scene_Puzzle's objects with a 9x9 board of Prefabs/Block bricks; loads the stage and starts it.</summary>
    void StartStage(int stage)
    {
        // The stage is both the highest unlocked stage and the selected one, and SavePuzzle is off
        // so the stage loads fresh and not from a save.
        UserInfo.Puzzle_Max_Stage = stage;
        UserInfo.Puzzle_Select_Stage = stage;
        UserInfo.SavePuzzle = false;

        var rig = new GameObject("CameraRig");
        var camera = Child(rig, "PuzzleCamera");
        var cam = camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();

        var board = new GameObject("BlockBoard");
        board.AddComponent<BlockCrusher>();
        board.AddComponent<BoardController>();
        var blockBoard = board.AddComponent<BlockBoard>();
        blockBoard.PuzzleCamera = cam;
        blockBoard.Brighter = new GameObject("Brighter");
        blockBoard.MaskDown = new GameObject("MaskDown");
        blockBoard.LuckyBonusCanvas = new GameObject("LuckyBonusCanvas");
        var prefab = Resources.Load<GameObject>("Prefabs/Block");
        // 9 rows named Line0 to Line8, each holding 9 instances of the Block prefab, 81 bricks in
        // all under the board.
        for (int y = 0; y < 9; y++)
        {
            var line = Child(board, "Line" + y);
            for (int x = 0; x < 9; x++) UnityEngine.Object.Instantiate(prefab).transform.parent = line.transform;
        }
        Child(board, "Pool");

        new GameObject("TileBoard").AddComponent<TileBoard>();
        new GameObject("StageLoader").AddComponent<StageLoader>();
        new GameObject("PuzzleSprite").AddComponent<PuzzleSprite>();
        new GameObject("PuzzleTutorial").AddComponent<PuzzleTutorial>();
        var rotator = new GameObject("BlockRotator");
        rotator.AddComponent<Rigidbody2D>();
        rotator.AddComponent<BlockRotator>();
        MakeFXPlayer(cam);

        // the board UI, its own handlers off (not under test): missions, SD character, user state
        var canvas = new GameObject("Canvas_PuzzleUI");
        var ui = canvas.AddComponent<PuzzleBoard_UI>();
        ui.enabled = false;
        ui.Mission_Group = Child(canvas, "Mission_Group").transform;
        // One child per Mission_Type, named by the type's description.
        foreach (Mission_Type m in Enum.GetValues(typeof(Mission_Type))) Child(ui.Mission_Group.gameObject, m.GetDescription());
        ui.SD_Control = Child(canvas, "SD").AddComponent<SD_Controller>();
        var userState = Child(canvas, "UserState");
        userState.AddComponent<Animator>();
        userState.AddComponent<UserState_UI>().enabled = false;

        var manager = new GameObject("PuzzleManager").AddComponent<PuzzleManager_CL>();
        // Both camera fields take the same camera.
        manager.Cam1 = manager.Cam2 = cam;

        var before = BoardData.BoardGrid;
        // The stage counts as loaded once BoardData.BoardGrid no longer equals the value read
        // before the manager was created.
        Assert.True(Host.RunUntil(() => BoardData.BoardGrid != before, 300), "the stage is loaded");
        Host.RunFrames(2);

        // Puzzle_StartPopup after the server's start answer
        BlockBoard.Instance.StartGame();
        BlockBoard.Instance.SetOutItem();
        // The hint is shown only when StartTutorial returns false.
        if (!PuzzleTutorial.Instance.StartTutorial()) BlockBoard.Instance.ShowHint();
    }

    /// <summary>
    /// Builds an FXPlayer with one inactive prefab for each FXType and for each of 7 normal
    /// effects. It adds matching empty slots under IDLE and WORKING.
    /// </summary>
    static void MakeFXPlayer(Camera cam)
    {
        var fx = new GameObject("FXPlayer");
        var player = fx.AddComponent<FXPlayer>();
        player.PuzzleCamera = cam;
        player.FxPrefabs = new System.Collections.Generic.List<GameObject>();
        player.NormalFxPrefabs = new System.Collections.Generic.List<GameObject>();
        GameObject idle = Child(fx, "IDLE"), working = Child(fx, "WORKING");
        foreach (FXType t in Enum.GetValues(typeof(FXType)))
        {
            var effect = new GameObject(t.ToString());
            effect.SetActive(false);
            // BLOCK_FLY needs a BlockFly with a SpriteRenderer on a child named "block";
            // RAINBOW_FLY needs a RainbowFly.
            if (t == FXType.BLOCK_FLY) effect.AddComponent<BlockFly>().blockRenderer = Child(effect, "block").AddComponent<SpriteRenderer>();
            if (t == FXType.RAINBOW_FLY) effect.AddComponent<RainbowFly>();
            player.FxPrefabs.Add(effect);
            Child(idle, t.ToString());
            Child(working, t.ToString());
        }
        for (int i = 0; i < 7; i++)
        {
            var effect = new GameObject("normal" + i);
            effect.SetActive(false);
            player.NormalFxPrefabs.Add(effect);
            // This needs an FXType member named NORMAL, because the enum loop above is the only
            // place that child is created. Without it, Find returns null and .gameObject throws.
            Child(idle.transform.Find("NORMAL").gameObject, i.ToString());
            Child(working.transform.Find("NORMAL").gameObject, i.ToString());
        }
        // UI effects are inactive direct children of FXPlayer, each named after its UIFxType.
        foreach (UIFxType t in Enum.GetValues(typeof(UIFxType))) Child(fx, t.ToString()).SetActive(false);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Row by row: (0,0), (1,0) … (6,0), then (0,1) and so on, 49 cells.
    /// </summary>
    static (int x, int y)[] Cells() => Enumerable.Range(0, 7).SelectMany(y => Enumerable.Range(0, 7).Select(x => (x, y))).ToArray();

    /// <summary>
    /// Drags between the screen points of the two cells, with row y at world -y: Swap(4,4,5,4)
    /// drags from world (4,-4) to (5,-4).
    /// </summary>
    static void Swap(int x1, int y1, int x2, int y2) =>
        Host.Drag(Host.WorldToScreen(new Vector3(x1, -y1)), Host.WorldToScreen(new Vector3(x2, -y2)));
}
