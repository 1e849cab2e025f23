/*
 * Runs a one-time guided swap on chosen puzzle stages. StartTutorial looks for a child named after
 * the selected stage, marks that stage as seen in local prefs and starts the tutorial script.
 * Tutorial_Ani relies on the child found by that call: it picks the stage's two blocks and turns
 * input on. Update then lets the player press the first block and drag it onto the second, which
 * swaps them through BlockCrusher and hides this object.
 */
using UnityEngine;

/// <summary>
/// 퍼즐 튜토리얼
/// </summary>
public class PuzzleTutorial : MonoBehaviour
{
    public static PuzzleTutorial Instance;
    /// <summary>
    /// Child for the current stage; when StartTutorial finds no match it is left pointing at the
    /// last child scanned.
    /// </summary>
    private Transform stage;

    /// <summary>
    /// The block the player must press and the block it must be dragged onto, both set by
    /// SetTutorial.
    /// </summary>
    private Brick b1, b2;
    /// <summary>
    /// Gates Update; it stays false until Tutorial_Ani runs.
    /// </summary>
    private bool control;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Block pressed in the current touch; null when the press missed b1 or the drag moved onto a
    /// block other than b2.
    /// </summary>
    private Brick selectedBlock;

    public bool StartTutorial()
    {
        string key = string.Format("stage_{0}", UserInfo.Puzzle_Select_Stage);

        for (int i = 0; i < this.transform.childCount; i++)
        {
            stage = this.transform.GetChild(i);
            // The prefs key also serves as the shown flag, so a stage will not match again while
            // its key exists.
            if (stage.name.Equals(key) && !DataBox.IsExist_Key(key))
            {
                DataBox.SaveLocal_Prefs<string>(key, "Pass");
                Tutorial_UI.Instance.Start_Script(TutorialData.Scene.Puzzle, 0);
                return true;
            }
        }

        // With no tutorial to show, the board is put in IDLE and the caller gets false.
        BoardData.State = BoardState.IDLE;
        return false;
    }

    public void Tutorial_Ani()
    {
        SetTutorial();
        control = true;
        stage.gameObject.SetActive(true);
        // For stage 3 the trigger name is "Play_3".
        stage.GetComponent<Animator>().SetTrigger(string.Format("Play_{0}", UserInfo.Puzzle_Select_Stage));
        // Places the tutorial at the main camera's x and y, with z fixed at 90.
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 90f);
    }

    #region 튜토리얼의 클리어 조건
    void SetTutorial()
    {
        // Keeps the board in UI state during the tutorial; stages with no case leave b1 and b2 as
        // they were.
        BoardData.State = BoardState.UI;
        switch (UserInfo.Puzzle_Select_Stage)
        {
            case 1:
                b1 = BoardData.GetBlock(2, 2);
                b2 = BoardData.GetBlock(2, 1);
                break;
            case 2:
                b1 = BoardData.GetBlock(2, 1);
                b2 = BoardData.GetBlock(2, 2);
                break;
            case 3:
                b1 = BoardData.GetBlock(2, 2);
                b2 = BoardData.GetBlock(3, 2);
                break;
            case 4:
                b1 = BoardData.GetBlock(3, 0);
                b2 = BoardData.GetBlock(3, 1);
                break;
            case 5:
                b1 = BoardData.GetBlock(2, 2);
                b2 = BoardData.GetBlock(3, 2);
                break;
            case 6:
                b1 = BoardData.GetBlock(4, 3);
                b2 = BoardData.GetBlock(4, 2);
                break;
            case 7:
                b1 = BoardData.GetBlock(3, 3);
                b2 = BoardData.GetBlock(4, 3);
                break;
            case 8:
                b1 = BoardData.GetBlock(3, 3);
                b2 = BoardData.GetBlock(4, 3);
                break;
            case 10:
                b1 = BoardData.GetBlock(3, 1);
                b2 = BoardData.GetBlock(3, 2);
                break;
            case 14:
                b1 = BoardData.GetBlock(4, 2);
                b2 = BoardData.GetBlock(3, 2);
                break;
            case 16:
                b1 = BoardData.GetBlock(2, 4);
                b2 = BoardData.GetBlock(3, 4);
                break;
            case 21:
                b1 = BoardData.GetBlock(3, 1);
                b2 = BoardData.GetBlock(3, 2);
                break;
            case 27:
                b1 = BoardData.GetBlock(4, 3);
                b2 = BoardData.GetBlock(4, 4);
                break;
            case 33:
                b1 = BoardData.GetBlock(5, 2);
                b2 = BoardData.GetBlock(5, 3);
                break;
        }
    }
    #endregion

    private void Update()
    {
		if (!control)
			return;

        if (Input.GetMouseButtonDown(0))
        {
            Vector2 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The board spans x from -0.5 to X-0.5 and y from 0.5 down to -(Y-0.5), with cell (x,
            // y) centred at world (x, -y).
            if (clickPos.x < -0.5f || clickPos.x > BoardData.X - 0.5f)
                return;
            if (clickPos.y > 0.5f || clickPos.y < -(BoardData.Y - 0.5f))
                return;
            // Rounds to the nearest cell: a press at (2.3, -1.6) gives x = (int)2.8 = 2 and y =
            // (int)2.1 = 2.
            int x = (int)(clickPos.x + 0.5f);
            int y = (int)(-clickPos.y + 0.5f);
            selectedBlock = BoardData.GetBlock(x, y);
            // Only b1 can start a drag.
            if (selectedBlock != b1)
                selectedBlock = null;
        }

        if (Input.GetMouseButton(0))
        {
            if (selectedBlock != null)
            {
                Vector2 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Leaving the board returns early without clearing the selection, so dragging back
                // in can still reach b2.
                if (clickPos.x < -0.5f || clickPos.x > BoardData.X - 0.5f)
                    return;
                if (clickPos.y > 0.5f || clickPos.y < -(BoardData.Y - 0.5f))
                    return;
                int x = (int)(clickPos.x + 0.5f);
                int y = (int)(-clickPos.y + 0.5f);
                Brick temp = BoardData.GetBlock(x, y);
                // Still over the pressed block, so nothing happens yet.
                if (temp == selectedBlock)
                    return;
                else if (temp != b2)
                    selectedBlock = null;
                else
                {
                    // Reaching b2 performs the real swap, then deactivates this object, which also
                    // stops Update.
                    BlockBoard.Instance.GetComponent<BlockCrusher>().SwapBlocks(selectedBlock, temp);
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
