using UnityEngine;

// 이전 보드(Block, Tile_Puzzle)와 퍼즐 UI 가 찾는 퍼즐 진행 정보.
// 지금 씬의 보드는 BlockBoard 이므로 값은 BoardData / PuzzleManager_CL 에서 가져온다.
// Block, Tile_Puzzle 을 놓는 씬은 없어 그 보드의 진행 알림(SlidingFinished 등)은 받아서 할 일이 없다.
public class PuzzleManager
{
    public static PuzzleManager Instance = new PuzzleManager();

    public static PuzzleEffect_Control EffectControl
    {
        get { return Object.FindObjectOfType<PuzzleEffect_Control>(); }
    }

    public Tile_Puzzle[,] mTileBoard;

    public bool isShuffling;

    public bool isUserWantGameOver;

    public int Board_Column
    {
        get { return BoardData.X; }
    }

    public int Board_Row
    {
        get { return BoardData.Y; }
    }

    public MissionManager MissionManager
    {
        get { return BoardData.MissionManager; }
    }

    public PuzzleManager_CL PuzzleManager_Bridge
    {
        get { return PuzzleManager_CL.Instance; }
    }

    //조작 가능한 블럭 알려주기 (힌트)
    public void Show_Controllable_Block()
    {
        BlockBoard.Instance.ShowHint();
    }

    public void SlidingFinished(int prevX, int prevY, int targetX, int targetY)
    {
    }

    public void RollBackFinished()
    {
    }

    public void FallingComplete(int prevX, int prevY, int targetX, int targetY, Animator anim)
    {
    }

    public void Check_AdjustMatch_Influence(int x, int y)
    {
    }

    public void Option_Add(int special, int x, int y)
    {
    }
}
