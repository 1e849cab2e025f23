/*
 * A pooled board piece that holds its BrickData, turns hits into cover or level loss, and animates
 * crushes, moves and drops with coroutines. Hit lowers the cover first and the block level second,
 * and reports finished covers and blocks to MissionManager. Once both levels reach zero it marks
 * the brick crushed and empty, queues the object in BoardData.BlocksCrushed and removes it after
 * an animation. Remove invokes the callback stored by Hit or HitSeed, so one of those must run
 * before it. Drop walks BoardData.PathGrid cell by cell until no further step exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiveVel.Observer;

public class Brick : Unit
{
    [HideInInspector]
    public BrickData Data;

    /// <summary>
    /// Drop stamps this from BoardData's global counter, so bricks dropped later carry larger
    /// numbers.
    /// </summary>
    [HideInInspector]
    public int BlockWorkStep;

    [HideInInspector]
    public int ActionStep;

    [HideInInspector]
    public MatchGroup Group;

    public SpriteRenderer blockRenderer, borderRenderer, coverRenderer, testRenderer, groupRenderer, whiteRenderer;

    /// <summary>
    /// Empty is true while a brick is being removed or is falling. Drop clears it again on landing.
    /// Pass is set by SetBlockData for PASS bricks only.
    /// </summary>
    [HideInInspector]
    public bool Empty, Pass, Crushed, ToDrop, Droppable = true, Rainbow;

    /// <summary>
    /// Stored by Hit and HitSeed and invoked by Remove.
    /// </summary>
    private Action afterHit;

    /// <summary>
    /// Holds cell coordinates, with the row counting downward. Co_Drop negates y to get the world
    /// position.
    /// </summary>
    private Vector2 dropPosition;

    private Animation ani;

    /// <summary>
    /// Handle of the idle face loop, kept so that it can be stopped before another starts.
    /// </summary>
    private Coroutine changingFace;

    void Awake()
    {
        this.ani = this.GetComponent<Animation>();
    }

    /// <summary>
    /// Pooled objects are reused, so this resets the flags, transforms, hint border and white
    /// overlay a brick may carry from its previous life.
    /// </summary>
    public void Init()
    {
        this.Group = null;
        this.ToDrop = false;
        this.Rainbow = false;
        this.Empty = false;
        this.Crushed = false;
        this.blockRenderer.transform.localScale = Vector2.one;
        this.coverRenderer.transform.localScale = Vector2.one;
        this.blockRenderer.transform.localEulerAngles = Vector2.zero;
        this.whiteRenderer.transform.localEulerAngles = Vector2.zero;
        this.Hint(false);
        this.Bright(0);
    }

    /// <summary>
    /// Seeds are counted here, so every seed assigned raises SeedCount and forces the next spawn to
    /// re-check seed creation.
    /// </summary>
    public void SetBlockData(BrickData blockData)
    {
        if(blockData.Type == BlockType.SEED)
        {
            BoardData.SeedCount++;
            BoardData.NeedToRefreshSeed = true;
        }
        // Colorless types get Color NONE, so they never equal any color in a match test.
        switch (blockData.Type)
        {
            case BlockType.NONE:
            case BlockType.RAINBOW:
            case BlockType.CAKE:
            case BlockType.STONE:
            case BlockType.SEED:
                blockData.Color = BlockColor.NONE;
                this.Pass = false;
                break;

            case BlockType.EMPTY:
                blockData.Color = BlockColor.NONE;
                this.Pass = false;
                this.Empty = true;
                break;

            case BlockType.PASS:
                blockData.Color = BlockColor.NONE;
                this.Pass = true;
                break;

            default:
                this.Pass = false;
                break;
        }

        this.Data = blockData;

        // The face loop restarts after Data is assigned, because it reads the new Type.
        this.StartChangeFace();
    }

    public void RefreshSprite()
    {
        this.blockRenderer.sprite = PuzzleSprite.Instance.GetBlockSprite(this.Data);
        this.coverRenderer.sprite = PuzzleSprite.Instance.GetCoverSprite(this.Data);
        this.whiteRenderer.sprite = PuzzleSprite.Instance.GetWhiteSprite(this.Data);
        this.borderRenderer.sprite = PuzzleSprite.Instance.GetBorderSprite(this.Data);
        this.blockRenderer.color = Color.white;
        this.coverRenderer.color = Color.white;
    }

    public void Move(Vector2 position, bool active)
    {
        this.StartCoroutine(Co_Move(position, active));
    }

    /// <summary>
    /// Returns true only when this call crushes the brick. A hit on a covered brick never lowers
    /// BlockLevel.
    /// </summary>
    public bool Hit(Action afterHit, bool move = false, Vector2 position = default(Vector2))
    {
        this.afterHit = afterHit;
        bool crushed = false;

        // Cover absorbs hits first. For example, with ice level 2 and block level 1, the first hit
        // leaves ice at 1. The second clears the ice but keeps the brick. The third lowers the
        // block level to 0 and crushes it.
        if (this.Data.CoverLevel > 0)
        {
            ComboScore.HitCover(this);
            this.Data.CoverLevel--;
            switch (this.Data.Cover)
            {
                case CoverType.ICE:
                    FXPlayer.Instance.Show(FXType.ICE, this.transform.position, false);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Ice_Attack);
                    break;

                case CoverType.VINE:
                    FXPlayer.Instance.Show(FXType.VINE, this.transform.position, false);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Vine_Attack);
                    break;
            }

            if (this.Data.CoverLevel <= 0)
            {
                if (this.Data.Cover == CoverType.ICE)
                {
                    BoardData.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Ice);
                }
                else if (this.Data.Cover == CoverType.VINE)
                {
                    BoardData.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Vine);
                }
                this.Data.Cover = CoverType.NONE;
                // Vine cover blocks CanDrop and CanMove, so the path cache is cleared once a cover
                // is gone.
                BlockBoard.Instance.ClearPathCache();
            }
        }
        else
        {
            ComboScore.HitBlock(this);
            this.Data.BlockLevel--;
            switch (this.Data.Type)
            {
                case BlockType.CAKE:
                    FXPlayer.Instance.Show(FXType.CAKE, this.transform.position, false);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Cake_Attack);
                    break;

                case BlockType.STONE:
                    FXPlayer.Instance.Show(FXType.STONE, this.transform.position, false);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Stone_Attack);
                    break;
            }

            if (this.Data.BlockLevel <= 0)
            {
                if (this.Data.Type == BlockType.STONE)
                {
                    BlockBoard.Instance.ClearPathCache();
                    BoardData.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Box);
                }
                else if (this.Data.Type == BlockType.CAKE)
                {
                    BoardData.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_NoneBlock);
                }

                // Only crushed bricks other than stone and cake damage their neighbors. Damage in
                // turn affects only cake and stone neighbors.
                if (this.Data.Type != BlockType.STONE && this.Data.Type != BlockType.CAKE)
                {
                    BlockBoard.Instance.DamageNeighbors(this);
                }

                // Once its level is spent, the brick becomes NORMAL, so it no longer counts as
                // stone for CanDrop or CanMove.
                this.Data.Type = BlockType.NORMAL;
            }
        }

        // The brick is crushed only when both the cover and the block level are at zero.
        if (this.Data.CoverLevel <= 0 && this.Data.BlockLevel <= 0)
        {
            // 미션 블록 & 이펙트
            BoardData.MissionManager.Mission_BlockRemove((int)Data.Color);
            if (BoardData.ContainsBlockMission(Data.Color))
            {
                FXPlayer.Instance.BlockFly(this, BoardData.MissionPosition(Data.Color), ()=> { });
            }
            crushed = true;
            this.Crushed = true;
            this.Empty = true;
            // Keeping duplicates out of this list stops Recycle from putting the same object into
            // the pool twice.
            if (BoardData.BlocksCrushed.Contains(this.gameObject))
            {
                // 이미 해당 위치의 블럭이 담겨있음.
                Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! " + this);
            }
            else
            {
                BoardData.BlocksCrushed.Add(this.gameObject);
            }
            if (this.Group != null)
            {
                this.Group.Remove(this);
            }
            // Co_Remove ends in Remove, so afterHit fires only after the crush or move animation.
            this.StartCoroutine(Co_Remove(move, position));
            TileBoard.Instance.HitTile(X, Y);
        }
        else
        {
            // A surviving brick still runs its callback, one frame later, and redraws its sprites
            // to show the lowered level or cover.
            this.StartCoroutine(Co_Keep(afterHit));
        }

        return crushed;
    }

    /// <summary>
    /// The seed slides one unit down and then leaves through Remove. It is not added to
    /// BlocksCrushed.
    /// </summary>
    public void HitSeed(Action afterHit)
    {
        ComboScore.HitBlock(this);
        this.afterHit = afterHit;
        this.Empty = true;

        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Seed_Drop);

        this.StartCoroutine(Co_Remove(true, this.transform.position + Vector3.down));

        BoardData.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Item_Drop);
    }

    /// <summary>
    /// Only cakes and stones react, through Hit with an empty callback. The Empty check skips a
    /// brick that is already leaving.
    /// </summary>
    public void Damage()
    {
        if (this.Data == null)
        {
            return;
        }
        switch (this.Data.Type)
        {
            case BlockType.CAKE:
            case BlockType.STONE:
                if (!this.Empty)
                {
                    this.Hit(() => { });
                }
                break;
        }
    }

    /// <summary>
    /// Special blocks score only when uncovered, and every other type scores 0.
    /// </summary>
    public int BlockScore()
    {
        if (this.Data == null)
        {
            return 0;
        }
        switch (this.Data.Type)
        {
            case BlockType.LINE_HORIZONTAL:
                if (this.Data.CoverLevel <= 0)
                {
                    return 10;
                }
                break;

            case BlockType.LINE_VERTICAL:
                if (this.Data.CoverLevel <= 0)
                {
                    return 10;
                }
                break;

            case BlockType.BOMB:
                if (this.Data.CoverLevel <= 0)
                {
                    return 11;
                }
                break;

            case BlockType.RAINBOW:
                if (this.Data.CoverLevel <= 0)
                {
                    return 12;
                }
                break;

            default:
                return 0;
        }

        return 0;
    }

    /// <summary>
    /// Without move, the crush animation plays for 0.33 seconds. With move, each frame steps by the
    /// whole offset times deltaTime times 5, so the slide takes about 0.2 seconds whatever the
    /// distance. The brick snaps to the target once the remaining gap is no larger than one step.
    /// </summary>
    IEnumerator Co_Remove(bool move, Vector2 position = default(Vector2))
    {
        if (!move)
        {
            this.ani.Play("BlockCrush");
            yield return new WaitForSeconds(0.33f);
            this.Remove();
            yield break;
        }

        Vector2 dir = position - (Vector2)this.transform.position;

        while(true)
        {
            yield return null;
            Vector2 step = dir * Time.deltaTime * 5;
            if (Vector2.Distance((Vector2)this.transform.position, position) > Vector2.Distance(Vector2.zero, step))
            {
                this.transform.position += (Vector3)step;
            }
            else
            {
                this.transform.position = position;
                break;
            }
        }

        this.Remove();
    }

    /// <summary>
    /// Moves at 4 units per second. When up is set, the sprites are drawn one order higher and the
    /// scale rises with the distance left. For a one-unit move the scale is 1 at the start, 1.5 at
    /// the halfway point and back to 1 at the end.
    /// </summary>
    IEnumerator Co_Move(Vector2 position, bool up)
    {
        if (up)
        {
            this.blockRenderer.sortingOrder++;
            this.coverRenderer.sortingOrder++;
        }

        while(true)
        {
            yield return null;
            Vector2 dir = (position - (Vector2)this.transform.position).normalized;
            float distance = Vector2.Distance((Vector2)this.transform.position, position);
            if (up)
            {
                float tempDistance = distance > 0.5f ? 1f - distance : distance;
                this.transform.localScale = Vector2.one * (1f + tempDistance);
            }
            if (distance >= Time.deltaTime * 4)
            {
                this.transform.position += (Vector3)dir * Time.deltaTime * 4;
            }
            else
            {
                this.transform.position = position;
                break;
            }
            
        }
        
        if(up)
        {
            this.transform.localScale = Vector2.one;
            this.blockRenderer.sortingOrder--;
            this.coverRenderer.sortingOrder--;
        }
    }

    /// <summary>
    /// Marks the brick empty while it falls, and Co_Drop clears the flag on landing.
    /// </summary>
    public void Drop(Action<Brick> afterDrop)
    {
        BoardData.BlockWorkStep++;
        this.BlockWorkStep = BoardData.BlockWorkStep;
        this.Empty = true;

        this.StartCoroutine(Co_Drop(afterDrop));
    }

    public void SetDropPosition(Vector2 position)
    {
        this.dropPosition = position;
    }

    /// <summary>
    /// Falls at 10 units per second toward each cell. On reaching a cell it asks PathGrid for the
    /// next step, and it stops once there is no Point or the direction is NONE.
    /// </summary>
    IEnumerator Co_Drop(Action<Brick> afterDrop)
    {
        Vector2 next = new Vector2(this.dropPosition.x, -this.dropPosition.y);
        
        while (true)
        {
            Vector3 dir = (next - (Vector2)this.transform.position).normalized;
            while (true)
            {
                Vector2 nextPosition = this.transform.position + dir * Time.deltaTime * 10;
                // Only y is compared, which holds because every path step moves down by one row.
                if (nextPosition.y <= next.y)
                {
                    break;
                }
                this.transform.position = nextPosition;
                yield return null;
            }
            
            // Converts the world target back to grid coordinates by negating y.
            int x = (int)next.x;
            int y = -(int)next.y;
            Point p = (Point)BoardData.PathGrid.Get(x, y);
            
            if (p == null)
            {
                this.transform.position = next;
                break;
            }

            Direction direction = p.GetDropDirection();
            bool breakLoop = false;
            switch(direction)
            {
                case Direction.NONE:
                    this.transform.position = next;
                    breakLoop = true;
                    break;

                case Direction.DOWN:
                    next += Vector2.down;
                    break;

                case Direction.LEFTDOWN:
                    next += new Vector2(-1, -1);
                    break;

                case Direction.RIGHTDOWN:
                    next += new Vector2(1, -1);
                    break;
            }

            if (breakLoop)
            {
                break;
            }
        }

        // The landing callback runs after Empty is cleared, so the brick already counts as
        // present.
        this.ani.Play("BlockDropComplete");
        this.Empty = false;
        
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_FillUp);
        afterDrop?.Invoke(this);
    }

    public void Bright(float val)
    {
        this.whiteRenderer.color = new Color(1f, 1f, 1f, val);
    }

    /// <summary>
    /// Only uncovered normal bricks play the shuffle rotation.
    /// </summary>
    public void Rotate()
    {
        if (this.Data.Type != BlockType.NORMAL || this.Data.CoverLevel > 0)
        {
            return;
        }
        this.ani.Play("BlockShuffleRotate");
    }

    /// <summary>
    /// The previous loop is stopped first, so at most one face loop runs per brick.
    /// </summary>
    public void StartChangeFace()
    {
        StopChangeFace();
        if (this.Data.Type == BlockType.NORMAL)
        {
            changingFace = this.StartCoroutine(Co_ChangeFace());
        }
    }

    public void StopChangeFace()
    {
        if (this.changingFace != null)
        {
            this.StopCoroutine(this.changingFace);
        }
    }

    /// <summary>
    /// Stops the idle loop so that the given face stays until StartChangeFace runs again.
    /// </summary>
    public void ChangeFace(BlockFace face)
    {
        if (this.Data.Type != BlockType.NORMAL)
        {
            return;
        }
        StopChangeFace();
        this.blockRenderer.sprite = PuzzleSprite.Instance.GetBlockFace(this.Data, face);
    }

    /// <summary>
    /// A random first delay of 0 to 8 seconds keeps bricks from blinking together. Each cycle then
    /// shows a blink for 0.2 seconds 60% of the time, a wink for 1 second 20% of the time, or a
    /// happy face for 1 second 20% of the time. After that the normal face stays for 8 to 12
    /// seconds.
    /// </summary>
    IEnumerator Co_ChangeFace()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 8f));
        while (true)
        {
            BlockFace face = BlockFace.NORMAL;
            float time = 0f;

            float rand = UnityEngine.Random.Range(0f, 100f);
            if (rand < 60)
            {
                face = BlockFace.EYECLOSE;
                time = 0.2f;
            }
            else if (rand < 80)
            {
                face = BlockFace.WINK;
                time = 1;
            }
            else
            {
                face = BlockFace.HAPPY;
                time = 1;
            }
            this.blockRenderer.sprite = PuzzleSprite.Instance.GetBlockFace(this.Data, face);

            yield return new WaitForSeconds(time);

            this.blockRenderer.sprite = PuzzleSprite.Instance.GetBlockFace(this.Data, BlockFace.NORMAL);
            yield return new WaitForSeconds(UnityEngine.Random.Range(8f, 12f));
        }
    }

    /// <summary>
    /// NONE and STONE bricks never fall, and neither does a vine-covered brick. Ice cover does not
    /// stop a drop.
    /// </summary>
    public bool CanDrop()
    {
        if (this.Data == null)
        {
            return false;
        }

        bool result = true;

        switch (this.Data.Type)
        {
            case BlockType.NONE:
            case BlockType.STONE:
                result = false;
                break;
        }

        switch (this.Data.Cover)
        {
            case CoverType.VINE:
                result = false;
                break;
        }

        return result;
    }

    public bool CanMatch()
    {
        if (this.Data == null)
        {
            return false;
        }

        bool result = true;

        switch (this.Data.Type)
        {
            case BlockType.NONE:
            case BlockType.EMPTY:
            case BlockType.PASS:
            case BlockType.CAKE:
            case BlockType.STONE:
            case BlockType.SEED:
                result = false;
                break;
        }

        return result;
    }

    /// <summary>
    /// Ice and vine covers both lock a brick in place on top of the type checks.
    /// </summary>
    public bool CanMove()
    {
        if (this.Data == null)
        {
            return false;
        }

        bool result = true;

        switch (this.Data.Type)
        {
            case BlockType.NONE:
            case BlockType.EMPTY:
            case BlockType.PASS:
            case BlockType.STONE:
                result = false;
                break;
        }

        switch (this.Data.Cover)
        {
            case CoverType.ICE:
            case CoverType.VINE:
                result = false;
                break;
        }

        return result;
    }

    /// <summary>
    /// Only ice cover returns false, and a brick with no data returns true.
    /// </summary>
    public bool CanHitNext()
    {
        if (this.Data == null)
        {
            return true;
        }

        switch (this.Data.Cover)
        {
            case CoverType.ICE:
                return false;
        }

        return true;
    }

    public bool CanHit()
    {
        if (this.Data == null)
        {
            return false;
        }

        switch (this.Data.Type)
        {
            case BlockType.NORMAL:
            case BlockType.LINE_HORIZONTAL:
            case BlockType.LINE_VERTICAL:
            case BlockType.BOMB:
            case BlockType.RAINBOW:
            case BlockType.CAKE:
            case BlockType.STONE:
                return true;
        }

        return false;
    }

    public bool IsEmpty()
    {
        return this.Empty;
    }

    /// <summary>
    /// Turning the hint off stops all four hint animations and recenters the child renderers that
    /// those animations move.
    /// </summary>
    public void Hint(bool on, Direction dir = Direction.NONE)
    {
        this.transform.Find("borderSprite").gameObject.SetActive(on);

        switch (dir)
        {
            case Direction.RIGHT:
                this.ani.Play("BlockHintRight");
                break;

            case Direction.DOWN:
                this.ani.Play("BlockHintDown");
                break;

            case Direction.LEFT:
                this.ani.Play("BlockHintLeft");
                break;

            case Direction.UP:
                this.ani.Play("BlockHintUp");
                break;
        }

        if (!on)
        {
            this.ani.Stop("BlockHintRight");
            this.ani.Stop("BlockHintDown");
            this.ani.Stop("BlockHintLeft");
            this.ani.Stop("BlockHintUp");
            this.blockRenderer.transform.localPosition = Vector2.zero;
            this.borderRenderer.transform.localPosition = Vector2.zero;
            this.coverRenderer.transform.localPosition = Vector2.zero;
            this.whiteRenderer.transform.localPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// The color argument is ignored, and only the block sprite is cleared.
    /// </summary>
    public void SetColor(Color color)
    {
        this.blockRenderer.sprite = null;
    }

    public void groupColor(Color color)
    {
    }

    public void AfterCrush()
    {
        this.Remove();
    }

    /// <summary>
    /// Runs the stored afterHit first, so it must have been set by Hit or HitSeed. The object is
    /// then parked at (100, 100) and deactivated, and it stays in BlocksCrushed until Recycle.
    /// </summary>
    public void Remove()
    {
        this.afterHit();
        this.transform.position = new Vector2(100, 100);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits one frame before the callback and then redraws the sprites.
    /// </summary>
    IEnumerator Co_Keep(Action action)
    {
        yield return null;
        action();
        this.RefreshSprite();
    }
}
