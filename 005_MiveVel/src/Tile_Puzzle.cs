/*
 * Represents one cell of the puzzle board. It stores the cell's kind and HP, and the block it
 * holds now and the one it held before. Most block queries and moves are passed on to that block,
 * and 99 is returned where no block exists. After Create sets the kind, position and sprite,
 * Check_Outline reads the kinds of the neighbouring cells from PuzzleManager.Instance.mTileBoard.
 * It collects OutLineInfo segments from EndLine and then Not_EndLine, and OutLine_Draw turns them
 * into cloned line and corner sprites. Because of this, the neighbouring tiles must be created
 * before Check_Outline runs. Remove_Ball and DecreaseTileHp link block removal to tile HP, effects
 * and mission counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
public class Tile_Puzzle : MonoBehaviour {

	/// <summary>
	/// The numeric values matter: Create rejects any kind whose int value is outside 0..3. The
	/// outline code treats NULL and Pass cells as gaps that need a border, and Normal and Decrease
	/// cells as playable neighbours.
	/// </summary>
	public enum Tile_Kind
	{
		Normal = 0,
		Decrease,
		NULL,
		Pass,
	}

	public Tile_Kind Tile_kind;                     // 타일 종류.
    public Transform Tile_line;                     // 아웃라인.
    public Transform Tile_corner;                   // 아웃라인 꼭지점.
    /// <summary>
    /// Create clamps it to 0..3, and DecreaseTileHp lowers it by one down to 0. For Decrease tiles
    /// it also selects the entry of Sprite_Tile_Decrease that is shown.
    /// </summary>
    public int Tile_Hp;                             // 타일 체력.
    /// <summary>
    /// Filled only by Set_NextBall, which moves the old current_ball here. It is cleared together
    /// with current_ball in Set_BallNull.
    /// </summary>
    public Block prev_ball;                         // 이전 블럭.
    public Block current_ball;                      // 현재 블럭.
    public static Sprite Sprite_Tile_Pass;          // Pass sprite.
    public static Sprite Sprite_Tile_Normal;        // Normal sprite.
    /// <summary>
    /// Indexed directly by Tile_Hp in SpriteTile_Memory, so it needs an entry for every HP value a
    /// Decrease tile can have (0 to 3 after Create's clamp).
    /// </summary>
    public static Sprite[] Sprite_Tile_Decrease;    // Decrease sprites.
    /// <summary>
    /// Written by Create and again by Check_Outline. All neighbour lookups in the outline code and
    /// the Option_Add and influence calls in Remove_Ball use these as board indices.
    /// </summary>
    public int Position_X { get; private set; }     // Board_x
    public int Position_Y { get; private set; }     // Board_y
    private SpriteRenderer m_Sprite;                // Sprite render.
    /// <summary>
    /// Describes one border side of the tile as two halves, Line1 and Line2. Each half has its own
    /// position, rotation, sprite name and visibility, so one half can be hidden or turned into a
    /// corner piece without affecting the other.
    /// </summary>
    private class OutLineInfo                       // 아웃라인 정보 관리자.
    {
        public bool isPass = false;
        /// <summary>
        /// OutLine_Draw adds these int values across all collected sides, and the sum picks the
        /// corner layout. For example, TOP+LEFT gives 1+2=3, and all four sides give 1+2+3+4=10.
        /// </summary>
        public enum SIDE
        {
            TOP = 1,
            LEFT = 2,
            OTHERSIDE = 3,
            RIGHT = 4,
            NONE = 5,
        }
        public SIDE Side = SIDE.TOP;
        /// <summary>
        /// The defaults place both halves at the tile centre. The builders then move them to ±0.16
        /// along the side's axis, or back to zero for a corner piece.
        /// </summary>
        public Vector3 PosLine1 = Vector3.zero;
        public Vector3 PosLine2 = Vector3.zero;
        public Vector3 Rotation1 = Vector3.zero;
        public Vector3 Rotation2 = Vector3.zero;
        /// <summary>
        /// Sprite name looked up in the "Puzzle" atlas. The value "Line_corner_out" also serves as
        /// a marker: OutLine_Draw applies the stored rotation and hides the matching corner only
        /// for halves with that name.
        /// </summary>
        public string NameLine1 = "Line";
        public string NameLine2 = "Line";
        /// <summary>
        /// A half set to false gets no line object. When both halves are false, OutLine_Draw also
        /// suppresses the corner for that side.
        /// </summary>
        public bool isVisible1 = true;
        public bool isVisible2 = true;
    }

    #region BALL CONTROL ##################################################
    /// <summary>
    /// Caches the renderer that Set_Sprite writes to. Create calls Set_Sprite, so Awake must have
    /// run before Create.
    /// </summary>
    void Awake()
    {
        m_Sprite = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Only moves the block's on-screen target to the world point that Common.ComputeXY gives for
    /// (x, y). The block's board target is left unchanged, and current_ball must not be null.
    /// </summary>
    public void Set_BallPosition(int x,int y) // 실제 위치만 셋팅.
    {
        current_ball.SetTargetPosition(Common.ComputeXY(x, y));
    }

    /// <summary>
    /// Replaces current_ball without touching prev_ball, then stores the board coordinates on the
    /// block itself. The falling overload of ProcessFalling_Root uses this to hand a block to
    /// another tile.
    /// </summary>
    public void Set_Ball(Block current, int x, int y)
    {
        current_ball = current;
        current_ball.SetTargetBoardX(x);
        current_ball.SetTargetBoardY(y);
    }

    public Block Get_Current_ball()
    {
        return current_ball;
    }

    public Block Get_Prev_ball()
    {
        return prev_ball;
    }

    /// <summary>
    /// Returns 99 when the tile is empty; otherwise returns the block's normal type.
    /// </summary>
    public int GetBallType() // Normal 만 얻음.
    {
        if (!IsBlockExist()) { return 99; }
        return current_ball.getType_Normal();
    }

    /// <summary>
    /// Same as GetBallType, except it also returns 99 when the block is present but not
    /// controllable. A block that is moving or locked therefore never counts as a match candidate.
    /// </summary>
    public int GetBallType_CheckMatchable() // Normal 만 얻음.
    {
        if (!IsBlockExist()) { return 99; }
        if (!current_ball.IsControllable()) { return 99; }
        return current_ball.getType_Normal();
    }

    /// <summary>
    /// Returns the block's special type, or 99 when there is no block. Remove_Ball compares
    /// getType_Special with 99 to choose between its special and normal paths.
    /// </summary>
    public int GetBallType_Option() // Special 을 얻음.
    {
        if (IsBlockExist() == false)
        {
            return 99;
        }
        return current_ball.getType_Special();
    }

    /// <summary>
    /// An empty tile reports Normal, so this result alone cannot tell an empty cell from one
    /// holding a Normal-kind block.
    /// </summary>
    public Block.Block_Kind GetBallKind()
    {
        if (!IsBlockExist()) { return Block.Block_Kind.Normal; }
        return current_ball.getKind();
    }
    #endregion#############################################################

    #region TILE INITIALIZE ###############################################
    /// <summary>
    /// Sets the GameObject name to "x_y", records the kind and board position, places the tile at
    /// Common.ComputeXY(x, y), and then sets the sprite. The name is later copied onto blocks by
    /// Set_NextBall.
    /// </summary>
    public bool Create(Tile_Kind type, int hp, int x, int y) // emun  hp x y 
    {
        name = string.Format("{0}_{1}", x, y);
        Debug.Log("Tile.Create() : " + type.ToString() + ", " + x + ", " + y);

        Tile_kind = type;
        Position_X = x;
        Position_Y = y;
        GetComponent<Transform>().localPosition = Common.ComputeXY(x, y);
        // Out-of-range HP is clamped rather than rejected: hp 5 becomes 3 and hp -1 becomes 0.
        Tile_Hp = Mathf.Clamp(hp, 0, 3);
        // The kind, position and HP are already stored when this check fails. An invalid kind
        // therefore leaves those fields set but skips Set_Sprite and returns false.
        if ((int)type < 0 || (int)type > 3) { return false; }
        Set_Sprite();
        return true;
    }

    /// <summary>
    /// The kind is passed in rather than read from Tile_kind. For a NULL cell it only hides the
    /// corner object and draws no border.
    /// </summary>
    public void Check_Outline(Tile_Puzzle.Tile_Kind type, int x, int y)
    {
        Position_X = x;
        Position_Y = y;
        if (type == Tile_Puzzle.Tile_Kind.NULL)
        {
            Tile_corner.gameObject.SetActive(false);
            return;
        }
        List<OutLineInfo> checkData = new List<OutLineInfo>();
        // 테두리.
		EndLine(ref checkData); // NOT NULL_X : 9, (NULL_O : 5) 
		Not_EndLine(ref checkData); // NOT NULL_X : 5, (NULL_O : 1) 
        OutLine_Draw(checkData);
    }

    #region OUTLINE ########################################################################
    // 바깥쪽 테두리. 
    void EndLine(ref List<OutLineInfo> data) 
    {
		// top outline.
		if (Position_Y-1 < 0) // if n < 0 
		{
			// top
			OutLineInfo top = new OutLineInfo();
			// Top row (Position_Y is 0): the top edge always gets a full two-half line. A smaller
			// Y is treated as "top" throughout the outline code.
			top.Side = OutLineInfo.SIDE.TOP;
			top.PosLine1 = new Vector3(-0.16f, 0, 0);
			top.PosLine2 = new Vector3(0.16f, 0, 0);
			data.Add(top);

			// If the cell below is a gap (NULL or Pass), the bottom side also needs a border line.
			if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y+1].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X, Position_Y+1].Tile_kind == Tile_Kind.Pass)
			{
				OutLineInfo othersidebreak = new OutLineInfo();
				othersidebreak.Side = OutLineInfo.SIDE.OTHERSIDE;
				othersidebreak.PosLine1 = new Vector3(-0.16f, 0, 0);
				othersidebreak.PosLine2 = new Vector3(0.16f, 0, 0);
				// Each bottom half is hidden when the diagonal cell below it on that side is
				// playable (Normal or Decrease). This leaves room for that neighbour's own
				// outline.
				if (Position_X != 0)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y+1].Tile_kind == Tile_Kind.Decrease)
					{
						othersidebreak.isVisible1 = false;
					}
				}
				if (Position_X < PuzzleManager.Instance.Board_Column-1)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y+1].Tile_kind == Tile_Kind.Decrease)
					{
						othersidebreak.isVisible2 = false;
					}
				}
                data.Add(othersidebreak);
                // Effect Bounce :
                if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y + 1].Tile_kind != Tile_Kind.NULL &&
                    PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].gameObject.activeSelf)
                {
                    // The enclosing check already requires the cell below to be NULL or Pass, so
                    // the != NULL test means the effect plays only when that cell is Pass and this
                    // tile is active.
                    PuzzleManager.EffectControl.Play_Effect(PuzzleEffect_Control.Effect_Kind.Pass_up, Vector3.zero, false, PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].transform);
                }
            }
		}

		// left outline.
		if (Position_X-1 < 0) // if x < 0
		{
			// left
			OutLineInfo left = new OutLineInfo();
			// Left column (Position_X is 0): the left edge always gets a full line.
			left.Side = OutLineInfo.SIDE.LEFT;
			left.PosLine1 = new Vector3(0, -0.16f, 0);
			left.PosLine2 = new Vector3(0, 0.16f, 0);
			data.Add(left);
			// If the cell to the right is a gap, a right-side line is added as well.
			if (PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y].Tile_kind == Tile_Kind.Pass)
			{
				// right
				OutLineInfo right = new OutLineInfo();
				right.Side = OutLineInfo.SIDE.RIGHT;
				right.PosLine1 = new Vector3(0, -0.16f, 0);
				right.PosLine2 = new Vector3(0, 0.16f, 0);
				if (Position_Y > 0)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y-1].Tile_kind == Tile_Kind.Decrease)
					{
						// When the cell diagonally above-right is playable, the upper half becomes
						// a corner piece at the tile centre, flipped by -180 on X.
						right.PosLine2 = Vector3.zero;
						right.Rotation2 = new Vector3(-180, 0 , 0);
						right.NameLine2 = "Line_corner_out";
					}
				}
				if (Position_Y < PuzzleManager.Instance.Board_Row-1)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y+1].Tile_kind == Tile_Kind.Decrease)
					{
						// When the cell diagonally below-right is playable, the lower half becomes
						// an unrotated corner piece at the centre.
						right.PosLine1 = Vector3.zero;
						right.NameLine1 = "Line_corner_out";
					}
				}
				data.Add(right);
			}
		}

		// right outline.
		if (Position_X+1 > PuzzleManager.Instance.Board_Column-1) // if x > max_x
		{
			// right 
			OutLineInfo right = new OutLineInfo();
			// Right column (Position_X is Board_Column-1): this mirrors the left-column case, with
			// the extra line on the left side if the cell to the left is a gap.
			right.Side = OutLineInfo.SIDE.RIGHT;
			right.PosLine1 = new Vector3(0, -0.16f, 0);
			right.PosLine2 = new Vector3(0, 0.16f, 0);
			data.Add(right);
			if (PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y].Tile_kind == Tile_Kind.Pass)
			{
				OutLineInfo leftbreak = new OutLineInfo();
				leftbreak.Side = OutLineInfo.SIDE.LEFT;
				leftbreak.PosLine1 = new Vector3(0, -0.16f, 0);
				leftbreak.PosLine2 = new Vector3(0, 0.16f, 0);
				if (Position_Y > 0)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y-1].Tile_kind == Tile_Kind.Decrease)
					{
						leftbreak.PosLine2 = Vector3.zero;
						// The corner rotations (-180,-180,0) for the upper half and (0,-180,0) for
						// the lower half mirror the right-side corner pieces across the Y axis.
						leftbreak.Rotation2 = new Vector3(-180, -180, 0);
						leftbreak.NameLine2 = "Line_corner_out";
					} 
				}
				if (Position_Y < PuzzleManager.Instance.Board_Row-1)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y+1].Tile_kind == Tile_Kind.Decrease)
					{
						leftbreak.PosLine1 = Vector3.zero;
						leftbreak.Rotation1 = new Vector3(0, -180 , 0);
						leftbreak.NameLine1 = "Line_corner_out";
					}
				}
				data.Add(leftbreak);
			}
		}

		// otherside outline.
		if (Position_Y+1 > PuzzleManager.Instance.Board_Row-1) // if y > max_y
		{
			// otherside
			OutLineInfo othersidebreak = new OutLineInfo();
			// Bottom row (Position_Y is Board_Row-1): the bottom edge always gets a full line, and
			// a top line is added if the cell above is a gap.
			othersidebreak.Side = OutLineInfo.SIDE.OTHERSIDE;
			othersidebreak.PosLine1 = new Vector3(-0.16f, 0, 0);
			othersidebreak.PosLine2 = new Vector3(0.16f, 0, 0);
			data.Add(othersidebreak);
			if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y-1].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X, Position_Y-1].Tile_kind == Tile_Kind.Pass)
			{
				// top
				OutLineInfo top = new OutLineInfo();
				top.Side = OutLineInfo.SIDE.TOP;
				top.PosLine1 = new Vector3(-0.16f, 0, 0);
				top.PosLine2 = new Vector3(0.16f, 0, 0);
				if (Position_X != 0)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y-1].Tile_kind == Tile_Kind.Decrease)
					{
						// As on the top row, each half is hidden when the diagonal neighbour on
						// that side is playable.
						top.isVisible1 = false;
					}
				}
				if (Position_X < PuzzleManager.Instance.Board_Column-1)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y-1].Tile_kind == Tile_Kind.Decrease)
					{
						top.isVisible2 = false;
					}
				}
				data.Add(top);
                // Effect Bounce :
                if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y - 1].Tile_kind == Tile_Kind.Pass &&
                    PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].gameObject.activeSelf)
                {
                    // Pass_down plays only when the gap above is a Pass cell, not a NULL one, and
                    // this tile is active.
                    PuzzleManager.EffectControl.Play_Effect(PuzzleEffect_Control.Effect_Kind.Pass_down, Vector3.zero, false, PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].transform);
                }
            }
		}
    }

    /// <summary>
    /// Handles sides of inner cells that face a NULL or Pass neighbour. Rows strictly between the
    /// first and last get top and bottom lines, and columns strictly between the first and last get
    /// left and right lines. The same corner and visibility rules as EndLine apply.
    /// </summary>
    void Not_EndLine(ref List<OutLineInfo> data)
    {
		// Requires 0 < Position_Y < Board_Row-1, so both Position_Y-1 and Position_Y+1 are valid
		// rows inside this block.
		if (Position_Y > 0 && Position_Y < PuzzleManager.Instance.Board_Row-1) // (0 < y < maxY)
		{
			// top line draw
			if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y-1].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X, Position_Y-1].Tile_kind == Tile_Kind.Pass)
			{
				OutLineInfo top = new OutLineInfo();
				top.PosLine1 = new Vector3(-0.16f, 0, 0);
				top.PosLine2 = new Vector3(0.16f, 0, 0);
				top.Side = OutLineInfo.SIDE.TOP;
				int x = Position_X;
				if (x != 0)
				{
					if (PuzzleManager.Instance.mTileBoard[x-1, Position_Y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[x-1, Position_Y-1].Tile_kind == Tile_Kind.Decrease)
					{
						top.isVisible1 = false;
					}
				}
				// On the last column, x is moved to Board_Column-2. The right-hand check then
				// reads column Board_Column-1, which is this tile's own column, instead of a
				// column past the edge.
				if (x+1 > PuzzleManager.Instance.Board_Column-1)
				{
					x = PuzzleManager.Instance.Board_Column-2;
				}
				if (PuzzleManager.Instance.mTileBoard[x+1, Position_Y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[x+1, Position_Y-1].Tile_kind == Tile_Kind.Decrease)
				{
					top.isVisible2 = false;
				}
				data.Add(top);
                // Effect Bounce :
                if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y-1].Tile_kind == Tile_Kind.Pass && 
                    PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].gameObject.activeSelf)
                {
                    // As in EndLine, this plays only when the cell above is Pass and this tile is
                    // active.
                    PuzzleManager.EffectControl.Play_Effect(PuzzleEffect_Control.Effect_Kind.Pass_down, Vector3.zero, false, PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].transform);
                }
            }

			// bottom line draw
			if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y+1].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X, Position_Y+1].Tile_kind == Tile_Kind.Pass)
			{
				OutLineInfo othersidebreak = new OutLineInfo();
				othersidebreak.PosLine1 = new Vector3(-0.16f, 0, 0);
				othersidebreak.PosLine2 = new Vector3(0.16f, 0, 0);
				othersidebreak.Side = OutLineInfo.SIDE.OTHERSIDE;
				int x = Position_X;
				if (x != 0)
				{
					if (PuzzleManager.Instance.mTileBoard[x-1, Position_Y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[x-1, Position_Y+1].Tile_kind == Tile_Kind.Decrease)
					{
						othersidebreak.isVisible1 = false;
					}
				}
				// Same last-column adjustment as for the top line: x+1 then reads this tile's own
				// column.
				if (x+1 > PuzzleManager.Instance.Board_Column-1)
				{
					x = PuzzleManager.Instance.Board_Column-2;
				}
				if (PuzzleManager.Instance.mTileBoard[x+1, Position_Y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[x+1, Position_Y+1].Tile_kind == Tile_Kind.Decrease)
				{
					othersidebreak.isVisible2 = false;
				}
				data.Add(othersidebreak);
                // Effect Bounce :
                if (PuzzleManager.Instance.mTileBoard[Position_X, Position_Y + 1].Tile_kind != Tile_Kind.NULL && 
                    PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].gameObject.activeSelf)
                {
                    // Inside a branch that requires NULL or Pass below, != NULL means Pass, so
                    // Pass_up plays only for a Pass cell below an active tile.
                    PuzzleManager.EffectControl.Play_Effect(PuzzleEffect_Control.Effect_Kind.Pass_up, Vector3.zero, false, PuzzleManager.Instance.mTileBoard[Position_X, Position_Y].transform);
                }
            }
		}

		// The column range is checked but the row is not. The row index is adjusted below so that
		// y+1 stays on the board.
		if (Position_X > 0 && Position_X < PuzzleManager.Instance.Board_Column-1) // (0 < x < maxX)
		{
			// left
			if (PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X-1, Position_Y].Tile_kind == Tile_Kind.Pass)
			{
				OutLineInfo left = new OutLineInfo();
				left.PosLine1 = new Vector3(0, -0.16f, 0);
				left.PosLine2 = new Vector3(0, 0.16f, 0);
				left.Side = OutLineInfo.SIDE.LEFT;
				// On the last row, y is set to Position_Y-1, so the "below-left" check reads the
				// cell directly to the left instead of a row past the edge.
				int y = Position_Y;
				if (y+1 > PuzzleManager.Instance.Board_Row-1)
				{
					y = Position_Y-1;
				}
				if (PuzzleManager.Instance.mTileBoard[Position_X-1, y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X-1, y+1].Tile_kind == Tile_Kind.Decrease)
				{
					left.PosLine1 = Vector3.zero;
					left.Rotation1 = new Vector3(0, -180 , 0);
					left.NameLine1 = "Line_corner_out";
				}
				// y is reset before the upper-diagonal check. Row 0 skips it, because Position_Y-1
				// would be off the board.
				y = Position_Y;
				if (y != 0)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X-1, y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X-1, y-1].Tile_kind == Tile_Kind.Decrease)
					{
						left.PosLine2 = Vector3.zero;
						left.Rotation2 = new Vector3(-180, -180, 0);
						left.NameLine2 = "Line_corner_out";
					} 
				}
				data.Add(left);
			}

			// right
			if (PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y].Tile_kind == Tile_Kind.NULL || PuzzleManager.Instance.mTileBoard[Position_X+1, Position_Y].Tile_kind == Tile_Kind.Pass)
			{
				OutLineInfo right = new OutLineInfo();
				right.PosLine1 = new Vector3(0, -0.16f, 0);
				right.PosLine2 = new Vector3(0, 0.16f, 0);
				right.Side = OutLineInfo.SIDE.RIGHT;
				// Same last-row adjustment as for the left side, so the lower check reads the cell
				// directly to the right.
				int y = Position_Y;
				if (y+1 > PuzzleManager.Instance.Board_Row-1)
				{
					y = Position_Y-1;
				}
				if (PuzzleManager.Instance.mTileBoard[Position_X+1, y+1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X+1, y+1].Tile_kind == Tile_Kind.Decrease)
				{
					right.PosLine1 = Vector3.zero;
					right.NameLine1 = "Line_corner_out";
				}
				y = Position_Y;
				if (y != 0)
				{
					if (PuzzleManager.Instance.mTileBoard[Position_X+1, y-1].Tile_kind == Tile_Kind.Normal || PuzzleManager.Instance.mTileBoard[Position_X+1, y-1].Tile_kind == Tile_Kind.Decrease)
					{
						right.PosLine2 = Vector3.zero;
						right.Rotation2 = new Vector3(-180, 0 , 0);
						right.NameLine2 = "Line_corner_out";
					}
				}
				data.Add(right);
			}
		}
    }

    /// <summary>
    /// Creates one clone of Tile_line per visible half, oriented by its side. Each clone gets its
    /// sprite and half position, and corner pieces get the stored rotation. It also records which
    /// corners must stay hidden, and sums the SIDE values to choose how Tile_corner is rotated,
    /// cloned and shown.
    /// </summary>
    void OutLine_Draw(List<OutLineInfo> data)
    {
        int y = 0;
        List<OutLineInfo.SIDE> itemList = new List<OutLineInfo.SIDE>();
        // With no sides there is no border, so the corner is hidden and nothing is created.
        if (data.Count == 0)
        {
            Tile_corner.gameObject.SetActive(false);
            return;
        }
        // Stays true only if no half was turned into a corner piece and no side lost both halves.
        // While it is true, the itemList hiding loops below are skipped.
        bool corner_visibleChecker = true;
        for (int i = 0; i < data.Count; ++i)
        {
            // A corner piece in the lower half of a LEFT side suppresses the OTHERSIDE corner. On
            // a RIGHT side it suppresses the RIGHT corner.
            if (data[i].NameLine1.Equals("Line_corner_out"))
            {
                if (data[i].Side == OutLineInfo.SIDE.LEFT)
                {
                    itemList.Add(OutLineInfo.SIDE.OTHERSIDE);
                }
                else if (data[i].Side == OutLineInfo.SIDE.RIGHT)
                {
                    itemList.Add(OutLineInfo.SIDE.RIGHT);
                }
                corner_visibleChecker = false;
            }
            // A corner piece in the upper half of a LEFT side suppresses the LEFT corner. On a
            // RIGHT side it suppresses the TOP corner.
            if (data[i].NameLine2.Equals("Line_corner_out"))
            {
                if (data[i].Side == OutLineInfo.SIDE.LEFT)
                {
                    itemList.Add(OutLineInfo.SIDE.LEFT);
                }
                else if (data[i].Side == OutLineInfo.SIDE.RIGHT)
                {
                    itemList.Add(OutLineInfo.SIDE.TOP);
                }
                corner_visibleChecker = false;
            }
            // A side with both halves hidden sits between playable diagonals, so the corner named
            // after that side is suppressed.
            if (!data[i].isVisible1 && !data[i].isVisible2)
            {
                itemList.Add(data[i].Side);
                corner_visibleChecker = false;
            }
            // outline draw.
            if (i < 1)
            {
                // The first entry draws exactly as later ones do, but it also hides Tile_corner.
                // The switch below may show it again.
                Transform ot = null;
                // Line 1
                if (data[i].isVisible1)
                {
                    ot = Instantiate_Puzzle_Outline(Tile_line, data[i].Side);
                    if (data[i].NameLine1.Equals("Line_corner_out"))
                    {
                        ot.localRotation = Quaternion.Euler(data[i].Rotation1);
                    }
                    ot.GetComponent<SpriteRenderer>().sprite = Utils.SpriteAtlas.GetSprite("Puzzle", data[i].NameLine1);
                    ot.localPosition = data[i].PosLine1;
                }
                // Line 2
                if (data[i].isVisible2)
                {
                    ot = Instantiate_Puzzle_Outline(Tile_line, data[i].Side);
                    if (data[i].NameLine2.Equals("Line_corner_out"))
                    {
                        ot.localRotation = Quaternion.Euler(data[i].Rotation2);
                    }
                    ot.GetComponent<SpriteRenderer>().sprite = Utils.SpriteAtlas.GetSprite("Puzzle", data[i].NameLine2);
                    ot.localPosition = data[i].PosLine2;
                }
                // Hiding Tile_corner here means that a sum with no matching case (a single TOP,
                // LEFT or RIGHT side, with sum 1, 2 or 4) leaves no corner visible.
                Tile_corner.gameObject.SetActive(false);
            }
            else
            {
                Transform ot = null;
                // Line 1
                if (data[i].isVisible1)
                {
                    ot = Instantiate_Puzzle_Outline(Tile_line, data[i].Side);
                    if (data[i].NameLine1.Equals("Line_corner_out"))
                    {
                        ot.localRotation = Quaternion.Euler(data[i].Rotation1);
                    }
                    ot.GetComponent<SpriteRenderer>().sprite = Utils.SpriteAtlas.GetSprite("Puzzle", data[i].NameLine1);
                    ot.localPosition = data[i].PosLine1;
                }
                // Line 2
                if (data[i].isVisible2)
                {
                    ot = Instantiate_Puzzle_Outline(Tile_line, data[i].Side);
                    if (data[i].NameLine2.Equals("Line_corner_out"))
                    {
                        ot.localRotation = Quaternion.Euler(data[i].Rotation2);
                    }
                    ot.GetComponent<SpriteRenderer>().sprite = Utils.SpriteAtlas.GetSprite("Puzzle", data[i].NameLine2);
                    ot.localPosition = data[i].PosLine2;
                }
            }
            // corner draw
            y += (int)data[i].Side;
        }
        bool isNeigh = false;
        Transform corner2 = null;
        // Some sums can come from more than one set of sides. For example, 3 is TOP+LEFT or
        // OTHERSIDE alone, and 5 is TOP+RIGHT or LEFT+OTHERSIDE. Each ambiguous case therefore
        // checks with data.Find which side is actually present.
        switch (y)
        {
            case 3: // top / left
                // If LEFT is present, the sum 3 means TOP+LEFT, and one corner is placed at the
                // LEFT rotation. A lone OTHERSIDE (also 3) gets no corner.
                if (data.Find(x => x.Side == OutLineInfo.SIDE.LEFT) != null)
                {
                    isNeigh = true;
                }
                if (isNeigh)
                {
                    Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.LEFT));
                    Tile_corner.gameObject.SetActive(true);
                    Tile_corner.name = OutLineInfo.SIDE.LEFT.ToString();
                    if (corner_visibleChecker == false)
                    {
                        for (int i = 0; i < itemList.Count; ++i)
                        {
                            if (itemList[i] == OutLineInfo.SIDE.LEFT)
                            {
                                Tile_corner.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            case 5: // otherside(top) 
                // If LEFT is present, the sum 5 means LEFT+OTHERSIDE and the corner uses the
                // OTHERSIDE rotation. Otherwise it means TOP+RIGHT and the corner uses the TOP
                // rotation.
                if (data.Find(x => x.Side == OutLineInfo.SIDE.LEFT) != null)
                {
                    isNeigh = true;
                }
                if (isNeigh)
                {
                    Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.OTHERSIDE));
                    Tile_corner.gameObject.SetActive(true);
                    Tile_corner.name = OutLineInfo.SIDE.OTHERSIDE.ToString();
                    if (corner_visibleChecker == false)
                    {
                        for (int i = 0; i < itemList.Count; ++i)
                        {
                            if (itemList[i] == OutLineInfo.SIDE.OTHERSIDE)
                            {
                                Tile_corner.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.TOP));
                    Tile_corner.gameObject.SetActive(true);
                    Tile_corner.name = OutLineInfo.SIDE.TOP.ToString();
                    if (corner_visibleChecker == false)
                    {
                        for (int i = 0; i < itemList.Count; ++i)
                        {
                            if (itemList[i] == OutLineInfo.SIDE.TOP)
                            {
                                Tile_corner.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            // The sum 6 is either TOP+LEFT+OTHERSIDE or LEFT+RIGHT. Corners are drawn only when
            // OTHERSIDE confirms the first case; two parallel sides get none.
            case 6: // left / otherside
                if (data.Find(x => x.Side == OutLineInfo.SIDE.OTHERSIDE) != null)
                {
                    isNeigh = true;
                }
                if (isNeigh)
                {
                    Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.LEFT));
                    Tile_corner.gameObject.SetActive(true);
                    Tile_corner.name = OutLineInfo.SIDE.LEFT.ToString();
                    // The second corner is a clone of Tile_corner parented to this tile. Each
                    // corner is then hidden on its own according to itemList.
                    corner2 = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.OTHERSIDE);
                    corner2.name = OutLineInfo.SIDE.OTHERSIDE.ToString();
                    if (corner_visibleChecker == false)
                    {
                        for (int i = 0; i < itemList.Count; ++i)
                        {
                            if (itemList[i] == OutLineInfo.SIDE.OTHERSIDE)
                            {
                                corner2.gameObject.SetActive(false);
                            }
                            else if (itemList[i] == OutLineInfo.SIDE.LEFT)
                            {
                                Tile_corner.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            // If LEFT is present, the sum 7 means TOP+LEFT+RIGHT, which gets LEFT and TOP corners.
            // Otherwise it means OTHERSIDE+RIGHT, which gets a single corner at the RIGHT
            // rotation.
            case 7: // left / top
                if (data.Find(x => x.Side == OutLineInfo.SIDE.LEFT) != null)
                {
                    isNeigh = true;
                }
                if (isNeigh)
                {
                    Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.LEFT));
                    Tile_corner.gameObject.SetActive(true);
                    Tile_corner.name = OutLineInfo.SIDE.LEFT.ToString();
                    corner2 = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.TOP);
                    corner2.name = OutLineInfo.SIDE.TOP.ToString();
                    if (corner_visibleChecker == false)
                    {
                        for (int i = 0; i < itemList.Count; ++i)
                        {
                            if (itemList[i] == OutLineInfo.SIDE.TOP)
                            {
                                corner2.gameObject.SetActive(false);
                            }
                            else if (itemList[i] == OutLineInfo.SIDE.LEFT)
                            {
                                Tile_corner.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.RIGHT));
                    Tile_corner.gameObject.SetActive(true);
                    Tile_corner.name = OutLineInfo.SIDE.RIGHT.ToString();
                    if (corner_visibleChecker == false)
                    {
                        for (int i = 0; i < itemList.Count; ++i)
                        {
                            if (itemList[i] == OutLineInfo.SIDE.RIGHT)
                            {
                                Tile_corner.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            // The sum 8 can only be TOP+OTHERSIDE+RIGHT, so no presence check is needed. It gets
            // TOP and RIGHT corners.
            case 8: // top / right
                Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.TOP));
                Tile_corner.gameObject.SetActive(true);
                Tile_corner.name = OutLineInfo.SIDE.TOP.ToString();
                corner2 = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.RIGHT);
                corner2.name = OutLineInfo.SIDE.RIGHT.ToString();
                if (corner_visibleChecker == false)
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        if (itemList[i] == OutLineInfo.SIDE.RIGHT)
                        {
                            corner2.gameObject.SetActive(false);
                        }
                        else if (itemList[i] == OutLineInfo.SIDE.TOP)
                        {
                            Tile_corner.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            // The sum 9 can only be LEFT+OTHERSIDE+RIGHT, which gets OTHERSIDE and RIGHT corners.
            case 9: // otherside / right
                Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.OTHERSIDE));
                Tile_corner.gameObject.SetActive(true);
                Tile_corner.name = OutLineInfo.SIDE.OTHERSIDE.ToString();
                corner2 = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.RIGHT);
                corner2.name = OutLineInfo.SIDE.RIGHT.ToString();
                if (corner_visibleChecker == false)
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        if (itemList[i] == OutLineInfo.SIDE.RIGHT)
                        {
                            corner2.gameObject.SetActive(false);
                        }
                        else if (itemList[i] == OutLineInfo.SIDE.OTHERSIDE)
                        {
                            Tile_corner.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            // All four sides: Tile_corner takes TOP, and three clones cover the other corners.
            // Each is hidden independently, since itemList can name several sides.
            case 10: // top / left / otherside / right
                Tile_corner.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(OutLineInfo.SIDE.TOP));
                Tile_corner.gameObject.SetActive(true);
                Transform corner_LB = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.LEFT);
                Transform corner_RB = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.OTHERSIDE);
                Transform corner_RT = Instantiate_Puzzle_Outline(Tile_corner, OutLineInfo.SIDE.RIGHT);
                if (corner_visibleChecker == false)
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        if (itemList[i] == OutLineInfo.SIDE.TOP)
                        {
                            Tile_corner.gameObject.SetActive(false);
                        }
                        if (itemList[i] == OutLineInfo.SIDE.LEFT)
                        {
                            corner_LB.gameObject.SetActive(false);
                        }
                        if (itemList[i] == OutLineInfo.SIDE.OTHERSIDE)
                        {
                            corner_RB.gameObject.SetActive(false);
                        }
                        if (itemList[i] == OutLineInfo.SIDE.RIGHT)
                        {
                            corner_RT.gameObject.SetActive(false);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Clones the template under this tile with unit scale at the tile centre, rotated about Z for
    /// the given side. Callers set the position, sprite or rotation afterwards where the piece
    /// needs them.
    /// </summary>
    Transform Instantiate_Puzzle_Outline(Transform tran, OutLineInfo.SIDE val)
    {
        Transform outline = GameObject.Instantiate(tran) as Transform;
        outline.SetParent(transform);
        outline.localScale = Vector3.one;
        outline.localPosition = Vector3.zero;
        outline.localRotation = Quaternion.Euler(0, 0, Get_OutLine_Rotation(val));

        return outline;
    }

    /// <summary>
    /// Z angles in degrees: TOP 0, LEFT 90, OTHERSIDE 180, RIGHT -90. NONE and any other value fall
    /// through to 0.
    /// </summary>
    int Get_OutLine_Rotation(OutLineInfo.SIDE val)
    {
        switch (val)
        {
            case OutLineInfo.SIDE.TOP:
                return 0;
            case OutLineInfo.SIDE.LEFT:
                return 90;
            case OutLineInfo.SIDE.OTHERSIDE:
                return 180;
            case OutLineInfo.SIDE.RIGHT:
                return -90;
        }
        return 0;
    }
    #endregion #####################################################################

    /// <summary>
    /// NULL only disables the renderer, so the object stays active. Pass deactivates the whole
    /// GameObject. Normal and Decrease show the shared static sprite, and Decrease picks the sprite
    /// matching Tile_Hp.
    /// </summary>
    public void Set_Sprite()
    {
        switch (Tile_kind)
        {
            case Tile_Kind.NULL:
                m_Sprite.enabled = false;
                break;
            case Tile_Kind.Pass:
                Debug.Log("Tile.Set_Sprite : Pass !");
                gameObject.SetActive(false);
                break;
            case Tile_Kind.Normal:
                m_Sprite.enabled = true;
                m_Sprite.sprite = SpriteTile_Memory(Tile_kind);
                m_Sprite.color = Color.white;
                break;
            case Tile_Kind.Decrease:
                m_Sprite.enabled = true;
                m_Sprite.sprite = SpriteTile_Memory(Tile_kind, Tile_Hp);
                m_Sprite.color = Color.white;
                break;
            default:
                // type에 new Kind 추가시 여기서 버그 맞을 것.
                Debug.LogError("Is not allowed type. Not in option.");
                break;
        }
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so an empty tile returns false without calling into a null
    /// block.
    /// </summary>
    public bool IsLoseable() { return IsBlockExist() && IsFallable(); }
    /// <summary>
    /// True only for a Normal-kind block with special type 99. current_ball must not be null here.
    /// </summary>
    public bool IsNormalBlock() // 일반 블럭 확인
    {
        if (current_ball.getKind() == Block.Block_Kind.Normal && current_ball.getType_Special() == 99) { return true; }
        return false;
    }
    public bool isNormal() { return Tile_kind == Tile_Kind.Normal; }
	public bool IsNullTile() { return Tile_kind == Tile_Kind.NULL; }
	/// <summary>
	/// Playable cells are exactly Normal and Decrease, the same two kinds the outline code treats
	/// as real neighbours.
	/// </summary>
	public bool IsMap() // 타일 종류가 null 또는 pass 아닌경우.
    {
        if (Tile_kind == Tile_Kind.NULL) { return false; }
        else if (Tile_kind == Tile_Kind.Pass) { return false; }
        return true;
    }
    public bool IsPass() { return Tile_kind == Tile_Kind.Pass; }
    public bool IsBlockExist() // Block 존재여부 확인
    {
        if (current_ball == null) { return false; }
        return true;
    }
    /// <summary>
    /// This and the following queries (except IsFalling) dereference current_ball directly, so
    /// callers must check IsBlockExist first.
    /// </summary>
    public bool IsFallable() { return current_ball.IsFallable(); } // 블럭이 낙하 가능인지 확인
    public bool IsStabilize() { return current_ball.IsStabilize(); } // 블럭이 움직이는 중인 안정화 되지 않은 상태 확인
    /// <summary>
    /// The only block query here that checks for null itself: an empty tile reports not falling.
    /// </summary>
    public bool IsFalling() { return current_ball != null && current_ball.IsFalling(); } // 블럭이 낙하중인지 확인
    public bool IsControllable()
    {
        return current_ball.IsControllable();
    } // 블럭이 조작가능인지 확인
    public bool IsMatchable()
    {
        return current_ball.IsMatchable();
    } // 블럭이 매치 가능인지 확인
    public bool IsAdjacentDetectable()
    {
        return current_ball.IsAdjacentDetectable();
    }

	/// <summary>
	/// Applies only to Decrease tiles with HP above 0. It lowers HP by one and plays the Wood
	/// effect at the block's target position, so current_ball must be set. When HP reaches 0 it
	/// reports a tile clear to the mission manager. For example, HP 1 becomes 0, Mission_TileClear
	/// runs, and the next call returns false.
	/// </summary>
	public bool DecreaseTileHp()
	{
		if (Tile_kind != Tile_Kind.Decrease) { return false; }
        if (Tile_Hp - 1 < 0) { return false; }
        
        Tile_Hp--;
        Debug.Log("@@ " + current_ball.GetTargetPosition().x + " / " + current_ball.GetTargetPosition().y);
        PuzzleManager.EffectControl.Play_Effect(PuzzleEffect_Control.Effect_Kind.Wood, (Vector3)Common.ComputeXY(current_ball.GetTargetPosition().x, current_ball.GetTargetPosition().y), false, null);
        // The mission is reported only on the step that reaches 0. Later calls stop at the HP
        // check above, so a tile is counted once.
        if (Tile_Hp == 0) { PuzzleManager.Instance.MissionManager.Mission_TileClear(); }

		return true;
	}
	/// <summary>
	/// Returns true for any block whose IsAddDemageRemoveable is true. For NoneBlock and Box kinds
	/// it also takes one HP from the tile and refreshes the sprite. A false result makes
	/// Remove_Ball turn off the block effect and stop.
	/// </summary>
	public bool DecreaseBlockHp()
	{
        if (current_ball.IsAddDemageRemoveable()) // HP 블럭
        {
            // Hp Tile 인지 확인.
            if (current_ball.Block_kind == Block.Block_Kind.NoneBlock || current_ball.Block_kind == Block.Block_Kind.Box ) // 이웃일땐 HP 차감이 보이지 않음.
            {
                // The sprite is refreshed only when HP actually dropped, so a non-Decrease tile or
                // a tile already at 0 keeps its sprite.
                if (DecreaseTileHp()) { Set_Sprite(); }
            }
            return true;
        }
        return false;
	}
	#endregion ############################################################

	#region TILE CONTROL
	/// <summary>
	/// Shifts the current block into prev_ball before taking the new one. It also sets the new
	/// block's board target and names its GameObject after this tile, for example "3_5". next must
	/// not be null.
	/// </summary>
	public void Set_NextBall(Block next, int x, int y)
	{
		prev_ball = current_ball;
		current_ball = next;
		current_ball.SetTargetBoardX(x);
		current_ball.SetTargetBoardY(y);
        ((MonoBehaviour)current_ball).name = name;
	}

	/// <summary>
	/// Records a previous board target on the current block; current_ball must be set.
	/// </summary>
	public void Set_PrevBall_Target(int x, int y)
	{
		current_ball.SetPrevTargetBoardX(x);
		current_ball.SetPrevTargetBoardY(y);
	}

	public void ProcessSliding()
	{
		current_ball.ProcessSliding ();
	}

	public void Rollback()
	{
		current_ball.Rollback ();
	}

	/// <summary>
	/// The current board target is copied into the previous target before the fall starts, so the
	/// block keeps the cell it leaves alongside its new path.
	/// </summary>
	public void ProcessFalling_Root(List<Common.BoardPosition> roots,int delay,bool side=false)
	{
		current_ball.SetPrevTargetBoardX(current_ball.GetTargetBoardX());
		current_ball.SetPrevTargetBoardY(current_ball.GetTargetBoardY());
		current_ball.ProcessFalling_Root(roots, delay, side);
	}

	/// <summary>
	/// Moves the block to newTile and starts its fall with no delay, then empties this tile. The
	/// block is passed by reference, so both tiles point at it until Set_BallNull runs.
	/// </summary>
	public void ProcessFalling_Root(ref Tile_Puzzle newTile, List<Common.BoardPosition> roots,int target_x, int target_y, bool side=false)
	{
		// 셋팅.
		current_ball.SetPrevTargetBoardX(current_ball.GetTargetBoardX());
		current_ball.SetPrevTargetBoardY(current_ball.GetTargetBoardY());
		// The previous target must be saved before this call, because Set_Ball overwrites the
		// block's board target with (target_x, target_y).
		newTile.Set_Ball(current_ball, target_x, target_y);

		current_ball.ProcessFalling_Root(roots, 0, side);
		// Clears both current_ball and prev_ball here, so this tile no longer reports the block
		// that now belongs to newTile.
		Set_BallNull();
	}

    /// <summary>
    /// Empties both references. IsBlockExist then returns false, and the block queries that
    /// dereference current_ball must not be called.
    /// </summary>
    public void Set_BallNull()
    {
        current_ball = null;
        prev_ball = null;
    }

	/// <summary>
	/// Hands the block to the caller's removal list and empties the tile, with no HP, special or
	/// mission handling. An empty tile is left unchanged.
	/// </summary>
	public void Release_Ball(ref List<Block> removes )
	{
		if (IsBlockExist ()) {
			removes.Add (current_ball);
			Set_BallNull();
		}
	}

	/// <summary>
	/// Applies one hit to the block on this tile. Blocks that do not take damage only lose their
	/// effect. A special block is registered and armed in place. A block with a next special
	/// advances to it. Any other block is added to removes, counted for the mission and cleared
	/// from the tile. An empty tile only logs an error.
	/// </summary>
	public void Remove_Ball(ref List<Block> removes)
	{
        // 블럭 있는지 확인.
        if (IsBlockExist ()) {

            // HP 블럭 인지 확인.
            if (!DecreaseBlockHp()) // 그냥 Hp Tile 임.
            {
                // The block stays on the tile and is not added to removes.
                current_ball.BlockEffect_Off();
                return;
            }

			// The block is not removed here: it is set to SpecialReady and stays on the tile. The
			// normal path below then returns early for it on a later call.
			if (current_ball.getType_Special () != 99 ) {
                Debug.Log ("## Remove_Ball : Special!");
				PuzzleManager.Instance.Option_Add(current_ball.getType_Special(),Position_X, Position_Y);
                current_ball.Set_SpecialReady();
                PuzzleManager.Instance.Check_AdjustMatch_Influence(Position_X, Position_Y);
                return;
            }
            else if (current_ball.getType_Special_next() != 99) // HP Block
            {
                // The block changes to its next special instead of being removed, and each such
                // hit counts toward the block-removal mission.
                Debug.Log ("## Remove_Ball : Change next special.");
                PuzzleManager.Instance.Option_Add(current_ball.getType_Special(), Position_X, Position_Y);
                current_ball.ChangeNextSpecial();
				PuzzleManager.Instance.MissionManager.Mission_BlockRemove(current_ball.getType_Normal()); // HP 블럭이 깨질 때 마다 미션 체크.
                PuzzleManager.Instance.Check_AdjustMatch_Influence(Position_X, Position_Y);
                return;
            }
            else // Normal
            {
                // A block already armed by the special path is skipped, so it is not counted or
                // removed twice.
                if (current_ball.Block_state == Block.Block_State.SpecialReady) { return; }
                Debug.Log("Remove_Ball : I die! " + Position_X + ", " + Position_Y);
				removes.Add (current_ball);
                PuzzleManager.Instance.MissionManager.Mission_BlockRemove(current_ball.getType_Normal());
                // NoneBlock and Box kinds already lowered tile HP in DecreaseBlockHp. Excluding
                // them here means each removal lowers tile HP by at most one.
                if (current_ball.Block_kind != Block.Block_Kind.NoneBlock && current_ball.Block_kind != Block.Block_Kind.Box && DecreaseTileHp()) { Set_Sprite(); }
				// Neighbour influence is checked for every removed kind except Box and NoneBlock.
				if (GetBallKind() != Block.Block_Kind.Box && GetBallKind() != Block.Block_Kind.NoneBlock ) 
				{
					PuzzleManager.Instance.Check_AdjustMatch_Influence(Position_X, Position_Y);  
				}
				// Cleared last, because the calls above still read current_ball.
				Set_BallNull();
            }
        }
        else
        {
            Debug.LogError ("Remove_Ball : Ball is Not Exist : " + Position_X + ", " + Position_Y);
        }

	}
	#endregion############################################################

	/// <summary>
	/// Returns the shared static sprite for a kind. NULL and any unlisted kind get null. hp is used
	/// only for Decrease.
	/// </summary>
	public static Sprite SpriteTile_Memory(Tile_Kind kind, int hp = 0)
	{
		switch (kind)
		{
		case Tile_Kind.Pass:
			return Sprite_Tile_Pass;
		case Tile_Kind.Normal:
			return Sprite_Tile_Normal;
		case Tile_Kind.Decrease:
			// hp is used as the array index directly, so it must lie within Sprite_Tile_Decrease's
			// bounds. Tiles from Create keep it within 0..3.
			return Sprite_Tile_Decrease[hp];
		}
		return null;
	}
}
