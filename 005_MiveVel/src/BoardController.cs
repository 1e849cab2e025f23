/*
 * Reads mouse input only while the board is IDLE and turns it into swaps or hammer use. A press
 * selects the brick under the cursor. While the button is held, dragging onto an adjacent brick in
 * the same row or column starts a swap through the BlockCrusher on the same object. With Hammer
 * on, holding over the selected brick applies the hammer instead.
 */
using UnityEngine;

public class BoardController : MonoBehaviour
{
    public static BoardController Instance;

    public bool Hammer;

    /// <summary>
    /// Brick picked on press; cleared after a swap, a hammer use or a press or drag onto a brick
    /// that cannot move.
    /// </summary>
    private Brick selectedBlock;

    private void Awake()
    {
        BoardController.Instance = this;
    }

    private void Update()
    {
        if (BoardData.State != BoardState.IDLE)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Cell (x, y) is centered at world (x, -y), so the board spans -0.5 to X-0.5
            // horizontally and 0.5 down to -Y+0.5 vertically.
            if (vector.x < -0.5f || (float)BoardData.X - 0.5f < vector.x)
            {
                return;
            }
            if (vector.y > 0.5f || (float)(-(float)BoardData.Y) + 0.5f > vector.y)
            {
                return;
            }
            // Adding 0.5 before truncating rounds to the nearest cell: world (2.3, -1.6) gives x =
            // 2 and y = 2.
            int x = (int)(vector.x + 0.5f);
            int y = (int)(-vector.y + 0.5f);
            this.selectedBlock = BoardData.GetBlock(x, y);
            if (!this.Hammer && !this.selectedBlock.CanMove())
            {
                this.selectedBlock = null;
                return;
            }
        }
        if (Input.GetMouseButton(0) && this.selectedBlock != null)
        {
            Vector2 vector2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (vector2.x < -0.5f || (float)BoardData.X - 0.5f < vector2.x)
            {
                return;
            }
            if (vector2.y > 0.5f || (float)(-(float)BoardData.Y) + 0.5f > vector2.y)
            {
                return;
            }
            int x2 = (int)(vector2.x + 0.5f);
            int y2 = (int)(-vector2.y + 0.5f);
            Brick block = BoardData.GetBlock(x2, y2);
            // GetMouseButton is also true on the press frame, so with Hammer on the hammer applies
            // in the same frame the brick is selected.
            if (this.Hammer && this.selectedBlock == block)
            {
                BlockBoard.Instance.SelectHammer(this.selectedBlock);
                this.selectedBlock = null;
                return;
            }
            if (!block.CanMove())
            {
                this.selectedBlock = null;
                return;
            }
            if (this.selectedBlock != block)
            {
                // Diagonal targets are ignored. With the two checks below, only a cell one step
                // away in the same row or column passes, and the selection is kept until one does.
                if (this.selectedBlock.X != block.X && this.selectedBlock.Y != block.Y)
                {
                    return;
                }
                if (Mathf.Abs(this.selectedBlock.X - block.X) > 1)
                {
                    return;
                }
                if (Mathf.Abs(this.selectedBlock.Y - block.Y) > 1)
                {
                    return;
                }
                base.GetComponent<BlockCrusher>().SwapBlocks(this.selectedBlock, block);
                this.selectedBlock = null;
            }
        }
    }
}
