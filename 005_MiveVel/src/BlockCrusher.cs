/*
 * Resolves player swaps and every chained block hit on the puzzle board. A swap runs as a
 * coroutine: the two bricks exchange places, special combinations (rainbow, bomb and line pairs)
 * are tried before a normal match scan, and the swap is reverted if neither crushes anything. Hits
 * spread through coroutines that start further coroutines. hitBlockCount tracks how many Hit calls
 * are outstanding; each call is given AfterHit, which decrements the count and starts the board's
 * drop scan when it reaches zero. Co_ScanCrush, started through WaitScanCrush, then decides
 * whether to keep crushing, finish bonus play, save, recycle or shuffle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockCrusher : MonoBehaviour
{
    /// <summary>
    /// Number of Hit or HitSeed calls made with AfterHit as callback and not yet answered. Every
    /// increment sits right before such a call, or before a brick is queued for a later Hit, so the
    /// drop scan waits until all of them are back.
    /// </summary>
    private int hitBlockCount;

    /// <summary>
    /// Rainbow bricks swapped onto another rainbow. They are already counted and marked empty, and
    /// HitRainbow hits them and clears the list only after its own full-board effect has run.
    /// </summary>
    private List<Brick> delayRainbowList = new List<Brick>();

    /// <summary>
    /// Entry point from input; the work runs as a coroutine so the swap animation and its pauses
    /// don't block the frame.
    /// </summary>
    public void SwapBlocks(Brick active, Brick passive)
    {
        base.StartCoroutine(this.Co_SwapBlocks(active, passive));
    }

    /// <summary>
    /// Locks the board as BUSY for the whole swap. Special combinations win over ordinary matches.
    /// If either succeeds, the move is counted and the state is left BUSY for the hit and drop
    /// chain to handle. Otherwise the bricks are swapped back after a second 0.3 s pause, and the
    /// board returns to IDLE without using a move.
    /// </summary>
    private IEnumerator Co_SwapBlocks(Brick active, Brick passive)
    {
        UnityEngine.Debug.Log(active + "<>" + passive);
        BoardData.State = BoardState.BUSY;
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_Move_1);
        this.SwitchTwoBlocks(active, passive);
        BlockBoard.Instance.HideHint();
        // The pause lets the move animation finish before matches are checked on the new
        // positions.
        yield return new WaitForSeconds(0.3f);
        // Must run before ScanCrush so a special pair is resolved as a combination rather than
        // through the ordinary match scan.
        if (this.SwitchSpecialBlocks(active, passive))
        {
            BoardData.MoveCountUp();
            yield break;
        }
        // True means a normal match was found; the move counts and the crush chain takes over from
        // here.
        if (BlockBoard.Instance.ScanCrush())
        {
            BoardData.MoveCountUp();
            yield break;
        }
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_Move_2);
        // Calling the same exchange again undoes the move, because SwitchTwoBlocks simply swaps
        // coordinates.
        this.SwitchTwoBlocks(active, passive);
        yield return new WaitForSeconds(0.3f);
        BoardData.State = BoardState.IDLE;
        yield break;
    }

    /// <summary>
    /// Starts a delayed rescan of the board; each call advances UserActionStep before waiting (see
    /// Co_ScanCrush).
    /// </summary>
    public void WaitScanCrush(float wait)
    {
        base.StartCoroutine(this.Co_ScanCrush(wait));
    }

    /// <summary>
    /// Exchanges grid coordinates, re-registers both bricks in BoardData at their new cells and
    /// animates them there. Grid row y sits at world height -y, so cell (3, 2) moves to world (3,
    /// -2). Only the active brick's Move gets true.
    /// </summary>
    private void SwitchTwoBlocks(Brick active, Brick passive)
    {
        int x = active.X;
        int y = active.Y;
        active.X = passive.X;
        active.Y = passive.Y;
        passive.X = x;
        passive.Y = y;
        BoardData.AddBlock(active);
        BoardData.AddBlock(passive);
        passive.Move(new Vector2((float)passive.X, (float)(-(float)passive.Y)), false);
        active.Move(new Vector2((float)active.X, (float)(-(float)active.Y)), true);
        // Both bricks get fresh, increasing work steps, passive first. With BlockWorkStep at 10,
        // passive gets 11 and active gets 12, so after each swap the active brick holds the newer
        // step.
        BoardData.BlockWorkStep++;
        passive.BlockWorkStep = BoardData.BlockWorkStep;
        BoardData.BlockWorkStep++;
        active.BlockWorkStep = BoardData.BlockWorkStep;
    }

    private IEnumerator Co_ScanCrush(float wait)
    {
        // Each rescan opens a new user action step; Co_HitBlockType skips a brick whose ActionStep
        // equals it unless forceCrush is set.
        BoardData.UserActionStep++;
        yield return new WaitForSeconds(wait);
        // A new crush keeps the chain running; everything below runs only once a scan finds no
        // match.
        if (!BlockBoard.Instance.ScanCrush())
        {
            // In bonus play the combo is closed with false, and the board moves on to ScanBonus
            // instead of checking for a clear or for turns.
            if (BoardData.State == BoardState.BONUS)
            {
                ComboScore.ComboResult(false);
                BlockBoard.Instance.ScanBonus();
            }
            else if (!BlockBoard.Instance.CheckClear())
            {
                // With turns left, the level is saved, the combo is scored, the board is recycled
                // and unlocked. With zero turns, nothing here changes state. The UI state is kept
                // so an open interface is not overridden by IDLE.
                if (BoardData.Turn.Get_value() != 0)
                {
                    StageLoader.Instance.SaveLevel();
                    ComboScore.ComboResult(true);
                    BoardData.Recycle();
                    if (BoardData.State != BoardState.UI)
                    {
                        BoardData.State = BoardState.IDLE;
                    }
                    // When CheckHint finds no hint, the board is shuffled with sound, rotation and
                    // a shuffle effect before a hint is shown.
                    if (!BlockBoard.Instance.CheckHint())
                    {
                        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Shake_Block);
                        BlockBoard.Instance.Shuffle(false);
                        BlockRotator.Instance.Animate();
                        FXPlayer.Instance.Show(UIFxType.SHUFFLE);
                    }
                    BlockBoard.Instance.ShowHint();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Returns true when the swapped pair forms a special combination and starts its coroutine. A
    /// rainbow paired with a SEED or CAKE returns false at once, which leaves the pair to
    /// ScanCrush. The rainbow, bomb and line checks are separate if-statements, so the bomb and
    /// line tests still run after a rainbow branch, reading each brick's current Data.Type.
    /// </summary>
    private bool SwitchSpecialBlocks(Brick active, Brick passive)
    {
        bool result = false;
        if (active.Data.Type == BlockType.RAINBOW)
        {
            if (passive.Data.Type == BlockType.SEED || passive.Data.Type == BlockType.CAKE)
            {
                return false;
            }
            result = true;
            // The rainbow's own hit is counted now but performed at the end of HitRainbow.
            this.hitBlockCount++;
            active.Empty = true;
            // Type and color are captured here and passed to HitRainbow, which chooses its targets
            // with them.
            BlockType type = passive.Data.Type;
            BlockColor color = passive.Data.Color;
            // Rainbow on rainbow scores 2800. The partner is counted, marked empty and queued, so
            // HitRainbow hits it after the full-board clear. Because the captured type is RAINBOW,
            // HitRainbow then targets every brick regardless of color.
            if (type == BlockType.RAINBOW)
            {
                ComboScore.AddScore(2800);
                this.hitBlockCount++;
                this.delayRainbowList.Add(passive);
                passive.Empty = true;
            }
            if (passive.Data.Type != BlockType.RAINBOW)
            {
                BlockBoard.Instance.ScanOneBlock(passive);
            }
            base.StartCoroutine(this.HitRainbow(active, type, color));
        }
        else if (passive.Data.Type == BlockType.RAINBOW)
        {
            // Mirror of the branch above with the roles swapped, for when the passive brick is the
            // rainbow.
            if (active.Data.Type == BlockType.SEED || active.Data.Type == BlockType.CAKE)
            {
                return false;
            }
            result = true;
            this.hitBlockCount++;
            passive.Empty = true;
            BlockType type2 = active.Data.Type;
            BlockColor color2 = active.Data.Color;
            if (type2 == BlockType.RAINBOW)
            {
                ComboScore.AddScore(2800);
                this.hitBlockCount++;
                this.delayRainbowList.Add(active);
                active.Empty = true;
            }
            if (active.Data.Type != BlockType.RAINBOW)
            {
                BlockBoard.Instance.ScanOneBlock(active);
            }
            base.StartCoroutine(this.HitRainbow(passive, type2, color2));
        }
        // A bomb paired with a bomb or with either line. HitBomb gets the bomb first, and in both
        // branches the active brick is the center, so the blast is centered where the dragged
        // brick landed.
        if (active.Data.Type == BlockType.BOMB && (passive.Data.Type == BlockType.BOMB || passive.Data.Type == BlockType.LINE_HORIZONTAL || passive.Data.Type == BlockType.LINE_VERTICAL))
        {
            result = true;
            base.StartCoroutine(this.HitBomb(active, passive, active));
        }
        else if (passive.Data.Type == BlockType.BOMB && (active.Data.Type == BlockType.BOMB || active.Data.Type == BlockType.LINE_HORIZONTAL || active.Data.Type == BlockType.LINE_VERTICAL))
        {
            result = true;
            base.StartCoroutine(this.HitBomb(passive, active, active));
        }
        // Any two line bricks, in either orientation, give a cross through the active brick's
        // cell.
        if ((active.Data.Type == BlockType.LINE_HORIZONTAL || active.Data.Type == BlockType.LINE_VERTICAL) && (passive.Data.Type == BlockType.LINE_HORIZONTAL || passive.Data.Type == BlockType.LINE_VERTICAL))
        {
            result = true;
            base.StartCoroutine(this.HitLine(active, passive));
        }
        return result;
    }

    /// <summary>
    /// Starts one hit coroutine per brick without waiting. forceCrush lets bricks through even when
    /// their ActionStep matches the current user action step.
    /// </summary>
    public void HitBlock(List<Brick> list, bool forceCrush = false)
    {
        foreach (Brick brick in list)
        {
            base.StartCoroutine(this.Co_HitBlockType(brick, false, default(Vector2), forceCrush));
        }
    }

    /// <summary>
    /// Variant that passes move = true and the same newPos to every brick; for a NORMAL brick this
    /// plays the Make_Bomb sound instead of the break sound and effect.
    /// </summary>
    public void HitBlock(List<Brick> list, Vector2 newPos)
    {
        foreach (Brick brick in list)
        {
            base.StartCoroutine(this.Co_HitBlockType(brick, true, newPos, false));
        }
    }

    public void HitBlock(Brick block)
    {
        base.StartCoroutine(this.Co_HitBlockType(block, false, default(Vector2), false));
    }

    /// <summary>
    /// Co_HitBlockType does nothing for SEED bricks; this method counts the hit and calls HitSeed
    /// with AfterHit.
    /// </summary>
    public void HitSeedBlock(Brick seed)
    {
        this.hitBlockCount++;
        seed.HitSeed(new Action(this.AfterHit));
    }

    /// <summary>
    /// Combines a bomb with another special brick around center. With a line, the blast covers
    /// three rows and three columns. With a second bomb, it covers a 5x5 square. Targets are
    /// collected first. After 0.2 s the two source bricks are hit if still present, and the targets
    /// are passed to HitBlock without forceCrush, so bricks at the current action step are skipped.
    /// </summary>
    private IEnumerator HitBomb(Brick bomb, Brick other, Brick center)
    {
        UnityEngine.Debug.LogFormat("BOMB : {0} / OTHER : {1}", new object[]
        {
            bomb,
            other
        });
        List<Brick> blocks = new List<Brick>();
        BlockType value = other.Data.Type;
        switch (value)
        {
        case BlockType.LINE_HORIZONTAL:
        case BlockType.LINE_VERTICAL:
            ComboScore.AddScore(380);
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_1);
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_2);
            FXPlayer.Instance.Show(FXType.LINE_HORIZONTAL, new Vector2((float)center.X, (float)(-center.Y - 1)), false);
            FXPlayer.Instance.Show(FXType.LINE_HORIZONTAL, new Vector2((float)center.X, (float)(-center.Y)), false);
            FXPlayer.Instance.Show(FXType.LINE_HORIZONTAL, new Vector2((float)center.X, (float)(-center.Y + 1)), false);
            FXPlayer.Instance.Show(FXType.LINE_VERTICAL, new Vector2((float)(center.X - 1), (float)(-center.Y)), false);
            FXPlayer.Instance.Show(FXType.LINE_VERTICAL, new Vector2((float)center.X, (float)(-center.Y)), false);
            FXPlayer.Instance.Show(FXType.LINE_VERTICAL, new Vector2((float)(center.X + 1), (float)(-center.Y)), false);
            // Each row from center.Y-1 to center.Y+1 is swept left and then right, with both
            // sweeps starting at the center column. The center cell is visited by both sweeps, and
            // the Contains check keeps it from being added twice.
            for (int y = center.Y - 1; y <= center.Y + 1; y++)
            {
                // Null cells and the two source bricks are skipped without ending the sweep. A
                // brick whose CanHitNext is false is still added, but it ends the sweep in that
                // direction.
                for (int num = center.X; num >= 0; num--)
                {
                    Brick block = BoardData.GetBlock(num, y);
                    if (block == null)
                    {
                        UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                        {
                            num,
                            y
                        });
                    }
                    else if (block == bomb || block == other)
                    {
                        UnityEngine.Debug.LogFormat("@ BOMB or OTHER {0} {1}", new object[]
                        {
                            num,
                            y
                        });
                    }
                    else
                    {
                        if (!blocks.Contains(block))
                        {
                            blocks.Add(block);
                        }
                        if (!block.CanHitNext())
                        {
                            UnityEngine.Debug.LogFormat("@ BREAK {0} {1}", new object[]
                            {
                                num,
                                y
                            });
                            break;
                        }
                    }
                }
                for (int i = center.X; i < BoardData.X; i++)
                {
                    Brick block = BoardData.GetBlock(i, y);
                    if (block == null)
                    {
                        UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                        {
                            i,
                            y
                        });
                    }
                    else if (block == bomb || block == other)
                    {
                        UnityEngine.Debug.LogFormat("@ BOMB or OTHER {0} {1}", new object[]
                        {
                            i,
                            y
                        });
                    }
                    else
                    {
                        if (!blocks.Contains(block))
                        {
                            blocks.Add(block);
                        }
                        if (!block.CanHitNext())
                        {
                            UnityEngine.Debug.LogFormat("@ BREAK {0} {1}", new object[]
                            {
                                i,
                                y
                            });
                            break;
                        }
                    }
                }
            }
            // The same sweeps run for the three columns through the center, first toward row 0 and
            // then toward the last row.
            for (int x = center.X - 1; x <= center.X + 1; x++)
            {
                for (int num2 = center.Y; num2 >= 0; num2--)
                {
                    Brick block = BoardData.GetBlock(x, num2);
                    if (block == null)
                    {
                        UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                        {
                            x,
                            num2
                        });
                    }
                    else if (block == bomb || block == other)
                    {
                        UnityEngine.Debug.LogFormat("@ BOMB or OTHER {0} {1}", new object[]
                        {
                            x,
                            num2
                        });
                    }
                    else
                    {
                        if (!blocks.Contains(block))
                        {
                            blocks.Add(block);
                        }
                        if (!block.CanHitNext())
                        {
                            UnityEngine.Debug.LogFormat("@ BREAK {0} {1}", new object[]
                            {
                                x,
                                num2
                            });
                            break;
                        }
                    }
                }
                for (int j = center.Y; j < BoardData.Y; j++)
                {
                    Brick block = BoardData.GetBlock(x, j);
                    if (block == null)
                    {
                        UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                        {
                            x,
                            j
                        });
                    }
                    else if (block == bomb || block == other)
                    {
                        UnityEngine.Debug.LogFormat("@ BOMB or OTHER {0} {1}", new object[]
                        {
                            x,
                            j
                        });
                    }
                    else
                    {
                        if (!blocks.Contains(block))
                        {
                            blocks.Add(block);
                        }
                        if (!block.CanHitNext())
                        {
                            UnityEngine.Debug.LogFormat("@ BREAK {0} {1}", new object[]
                            {
                                x,
                                j
                            });
                            break;
                        }
                    }
                }
            }
            break;
        case BlockType.BOMB:
            ComboScore.AddScore(560);
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Bomb_2);
            FXPlayer.Instance.Show(FXType.BIGBOMB, center.transform.position, false);
            // Every non-null cell in the 5x5 square around the center is added, except the two
            // sources, with no stop at blockers. For a center at (4, 4) that is columns 2 to 6 and
            // rows 2 to 6. The loop variable named y runs over columns here.
            for (int y = center.X - 2; y <= center.X + 2; y++)
            {
                for (int z = center.Y - 2; z <= center.Y + 2; z++)
                {
                    Brick block = BoardData.GetBlock(y, z);
                    if (block != null)
                    {
                        if (block != bomb)
                        {
                            if (block != other)
                            {
                                blocks.Add(block);
                            }
                        }
                    }
                }
            }
            break;
        }
        // Sources and targets are hit 0.2 s after the effects start; each source is counted and
        // hit only if it is not already empty.
        yield return new WaitForSeconds(0.2f);
        if (!bomb.IsEmpty())
        {
            this.hitBlockCount++;
            bomb.Hit(new Action(this.AfterHit), false, default(Vector2));
        }
        if (!other.IsEmpty())
        {
            this.hitBlockCount++;
            other.Hit(new Action(this.AfterHit), false, default(Vector2));
        }
        this.HitBlock(blocks, false);
        yield break;
    }

    /// <summary>
    /// Builds a cross through the line brick's cell: the row on both sides and the column on both
    /// sides. Each sweep stops after the first brick whose CanHitNext is false. Unlike HitBomb, the
    /// sweeps start one cell away, so the line cell itself is never collected. After 0.2 s the two
    /// sources are hit if not empty, and the targets go to HitBlock. Scores 200.
    /// </summary>
    private IEnumerator HitLine(Brick line, Brick other)
    {
        UnityEngine.Debug.LogFormat("@ LINE : {0} / OTHER : {1}", new object[]
        {
            line,
            other
        });
        ComboScore.AddScore(200);
        List<Brick> blocks = new List<Brick>();
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_1);
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_2);
        FXPlayer.Instance.Show(FXType.LINE_VERTICAL, new Vector2((float)line.X, (float)(-line.Y)), false);
        FXPlayer.Instance.Show(FXType.LINE_HORIZONTAL, new Vector2((float)line.X, (float)(-line.Y)), false);
        for (int i = line.X - 1; i >= 0; i--)
        {
            Brick block = BoardData.GetBlock(i, line.Y);
            if (block == null)
            {
                UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                {
                    i,
                    line.Y
                });
            }
            else if (block == line || block == other)
            {
                UnityEngine.Debug.LogFormat("@ LINE or OTHER {0} {1}", new object[]
                {
                    i,
                    line.Y
                });
            }
            else
            {
                if (!blocks.Contains(block))
                {
                    blocks.Add(block);
                }
                if (!block.CanHitNext())
                {
                    UnityEngine.Debug.LogFormat("@ BREAK {0}", new object[]
                    {
                        block
                    });
                    break;
                }
            }
        }
        for (int i = line.X + 1; i < BoardData.X; i++)
        {
            Brick block = BoardData.GetBlock(i, line.Y);
            if (block == null)
            {
                UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                {
                    i,
                    line.Y
                });
            }
            else if (block == line || block == other)
            {
                UnityEngine.Debug.LogFormat("@ LINE or OTHER {0} {1}", new object[]
                {
                    i,
                    line.Y
                });
            }
            else
            {
                if (!blocks.Contains(block))
                {
                    blocks.Add(block);
                }
                if (!block.CanHitNext())
                {
                    UnityEngine.Debug.LogFormat("@ BREAK {0}", new object[]
                    {
                        block
                    });
                    break;
                }
            }
        }
        for (int j = line.Y - 1; j >= 0; j--)
        {
            Brick block = BoardData.GetBlock(line.X, j);
            if (block == null)
            {
                UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                {
                    line.X,
                    j
                });
            }
            else if (block == line || block == other)
            {
                UnityEngine.Debug.LogFormat("@ LINE or OTHER {0} {1}", new object[]
                {
                    line.X,
                    j
                });
            }
            else
            {
                if (!blocks.Contains(block))
                {
                    blocks.Add(block);
                }
                if (!block.CanHitNext())
                {
                    UnityEngine.Debug.LogFormat("@ BREAK {0}", new object[]
                    {
                        block
                    });
                    break;
                }
            }
        }
        for (int j = line.Y + 1; j < BoardData.Y; j++)
        {
            Brick block = BoardData.GetBlock(line.X, j);
            if (block == null)
            {
                UnityEngine.Debug.LogFormat("@ NULL {0} {1}", new object[]
                {
                    line.X,
                    j
                });
            }
            else if (block == line || block == other)
            {
                UnityEngine.Debug.LogFormat("@ LINE or OTHER {0} {1}", new object[]
                {
                    line.X,
                    j
                });
            }
            else
            {
                if (!blocks.Contains(block))
                {
                    blocks.Add(block);
                }
                if (!block.CanHitNext())
                {
                    UnityEngine.Debug.LogFormat("@ BREAK {0}", new object[]
                    {
                        block
                    });
                    break;
                }
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!line.IsEmpty())
        {
            this.hitBlockCount++;
            line.Hit(new Action(this.AfterHit), false, default(Vector2));
        }
        if (!other.IsEmpty())
        {
            this.hitBlockCount++;
            other.Hit(new Action(this.AfterHit), false, default(Vector2));
        }
        this.HitBlock(blocks, false);
        yield break;
    }

    /// <summary>
    /// Full-board effect of a rainbow. Every filled brick with data, except the rainbow itself, is
    /// picked; only bricks of the given color qualify unless type is RAINBOW. Scanning runs from
    /// the bottom row up, left to right within a row. What happens to targets depends on type:
    /// NORMAL only marks them, LINE turns plain targets into lines, and BOMB turns them into bombs.
    /// Existing lines and bombs keep their type.
    /// </summary>
    private IEnumerator HitRainbow(Brick rainbow, BlockType type, BlockColor color)
    {
        UnityEngine.Debug.Log("HitRainbow : " + type);
        List<Brick> blocksCrush = new List<Brick>();
        List<Brick> blocksFX = new List<Brick>();
        for (int y = BoardData.Y - 1; y >= 0; y--)
        {
            for (int i = 0; i < BoardData.X; i++)
            {
                Brick block = BoardData.GetBlock(i, y);
                if (block.IsEmpty())
                {
                    continue;
                }
                if (block.Data == null)
                {
                    continue;
                }
                if (block == rainbow)
                {
                    continue;
                }
                if (type != BlockType.RAINBOW && block.Data.Color != color)
                {
                    continue;
                }
                block.StopChangeFace();
                switch (type)
                {
                case BlockType.NORMAL:
                    block.Rainbow = true;
                    blocksCrush.Add(block);
                    blocksFX.Add(block);
                    break;
                case BlockType.LINE_HORIZONTAL:
                case BlockType.LINE_VERTICAL:
                    if (!(block.Data.Type == BlockType.LINE_HORIZONTAL || block.Data.Type == BlockType.LINE_VERTICAL || block.Data.Type == BlockType.BOMB))
                    {
                        // Integer Range(0, 2) excludes 2, so each target becomes vertical or
                        // horizontal with even odds.
                        block.Data.Type = ((UnityEngine.Random.Range(0, 2) == 0) ? BlockType.LINE_VERTICAL : BlockType.LINE_HORIZONTAL);
                    }
                    block.Rainbow = true;
                    blocksCrush.Add(block);
                    blocksFX.Add(block);
                    break;
                case BlockType.BOMB:
                    if (!(block.Data.Type == BlockType.LINE_HORIZONTAL || block.Data.Type == BlockType.LINE_VERTICAL || block.Data.Type == BlockType.BOMB))
                    {
                        block.Data.Type = BlockType.BOMB;
                    }
                    block.Rainbow = true;
                    blocksCrush.Add(block);
                    blocksFX.Add(block);
                    break;
                // Rainbow on rainbow takes every brick of any color and adds none to blocksFX, so
                // no per-brick fly effect plays.
                case BlockType.RAINBOW:
                    block.Rainbow = true;
                    blocksCrush.Add(block);
                    break;
                }
            }
        }
        // The all-board version shows one central effect and waits 1.5 s. Otherwise a fly effect
        // goes to each target in random order, 0 to 0.04 s apart, followed by a 1.2 s wait.
        if (type == BlockType.RAINBOW)
        {
            FXPlayer.Instance.Show(FXType.ALLRAINBOW, new Vector2(0f, -1.7f), true);
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Rainbow_Bomb);
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Rainbow);
            while (blocksFX.Count > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, blocksFX.Count);
                Brick b = blocksFX[randomIndex];
                // A target emptied during the stagger still leaves the list, but gets no effect.
                if (!b.Empty)
                {
                    FXPlayer.Instance.RainbowFly(rainbow, b);
                }
                blocksFX.RemoveAt(randomIndex);
                yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.04f));
            }
            yield return new WaitForSeconds(1.2f);
        }
        // forceCrush lets the targets through even at the current action step. The rainbow's own
        // hit and the queued rainbows' hits were already counted by the caller, so they are not
        // counted again here.
        this.HitBlock(blocksCrush, true);
        rainbow.Hit(new Action(this.AfterHit), false, default(Vector2));
        foreach (Brick block2 in this.delayRainbowList)
        {
            UnityEngine.Debug.Log("RAINBOW " + block2);
            block2.Hit(new Action(this.AfterHit), false, default(Vector2));
        }
        // Cleared after use so a later rainbow does not hit these bricks again.
        this.delayRainbowList.Clear();
        yield break;
    }

    /// <summary>
    /// Hits one brick and, for lines and bombs, spreads to neighbors by starting further copies of
    /// itself. Empty bricks are ignored. Bricks whose ActionStep matches the current UserActionStep
    /// are also ignored, unless forceCrush is set.
    /// </summary>
    private IEnumerator Co_HitBlockType(Brick block, bool move, Vector2 movePos = default(Vector2), bool forceCrush = false)
    {
        if (block.IsEmpty())
        {
            yield break;
        }
        if (!forceCrush && block.ActionStep == BoardData.UserActionStep)
        {
            UnityEngine.Debug.LogFormat("@ ActionStep {0}", new object[]
            {
                block
            });
            yield break;
        }
        // In bonus play every special brick adds to BonusBlock. The star effect and sound play
        // only when Puzzle_Select_Stage equals Puzzle_Max_Stage.
        BlockType type = block.Data.Type;
        switch (type)
        {
        case BlockType.LINE_HORIZONTAL:
        case BlockType.LINE_VERTICAL:
        case BlockType.BOMB:
        case BlockType.RAINBOW:
            if (BoardData.State == BoardState.BONUS)
            {
                BoardData.BonusBlock++;
                if (UserInfo.Puzzle_Select_Stage == UserInfo.Puzzle_Max_Stage)
                {
                    FXPlayer.Instance.Show(FXType.GET_STAR, block.transform.position, false);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Bonus_Star);
                }
            }
            break;
        }
        switch (block.Data.Type)
        {
        case BlockType.NORMAL:
        case BlockType.CAKE:
        case BlockType.STONE:
            if (block.Data.Type == BlockType.STONE)
            {
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Stone_Attack);
            }
            if (block.Data.Type == BlockType.CAKE)
            {
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Cake_Attack);
            }
            // A NORMAL brick hit with move plays Make_Bomb. Otherwise, the break sound and color
            // effect play only when it has no cover and its BlockLevel is 1.
            if (block.Data.Type == BlockType.NORMAL)
            {
                if (move)
                {
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Make_Bomb);
                }
                else if (block.Data.CoverLevel <= 0 && block.Data.BlockLevel == 1)
                {
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_Break);
                    FXPlayer.Instance.ShowNormalFx(block.Data.Color, block.transform.position);
                }
            }
            this.hitBlockCount++;
            block.Hit(new Action(this.AfterHit), move, movePos);
            break;
        case BlockType.LINE_HORIZONTAL:
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_1);
            if (block.Data.CoverLevel <= 0)
            {
                FXPlayer.Instance.Show(FXType.LINE_HORIZONTAL, block.transform.position, false);
            }
            this.hitBlockCount++;
            // Spreading happens only if Hit returns true. After 0.3 s, each cell to the left and
            // then to the right is hit in turn.
            if (block.Hit(new Action(this.AfterHit), false, default(Vector2)))
            {
                yield return new WaitForSeconds(0.3f);
                for (int i = block.X - 1; i >= 0; i--)
                {
                    Brick block2 = BoardData.GetBlock(i, block.Y);
                    // CanHitNext is read before the neighbor's hit starts, and that neighbor is
                    // still hit before the sweep stops.
                    bool canHit = block2.CanHitNext();
                    base.StartCoroutine(this.Co_HitBlockType(block2, false, default(Vector2), false));
                    if (!canHit)
                    {
                        break;
                    }
                }
                for (int i = block.X + 1; i < BoardData.X; i++)
                {
                    Brick block2 = BoardData.GetBlock(i, block.Y);
                    bool canHit2 = block2.CanHitNext();
                    base.StartCoroutine(this.Co_HitBlockType(block2, false, default(Vector2), false));
                    if (!canHit2)
                    {
                        break;
                    }
                }
            }
            break;
        case BlockType.LINE_VERTICAL:
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_2);
            if (block.Data.CoverLevel <= 0)
            {
                FXPlayer.Instance.Show(FXType.LINE_VERTICAL, block.transform.position, false);
            }
            this.hitBlockCount++;
            // Same pattern along the column, first toward row 0 and then toward the last row.
            if (block.Hit(new Action(this.AfterHit), false, default(Vector2)))
            {
                yield return new WaitForSeconds(0.3f);
                for (int j = block.Y - 1; j >= 0; j--)
                {
                    Brick block2 = BoardData.GetBlock(block.X, j);
                    bool canHit3 = block2.CanHitNext();
                    base.StartCoroutine(this.Co_HitBlockType(block2, false, default(Vector2), false));
                    if (!canHit3)
                    {
                        break;
                    }
                }
                for (int j = block.Y + 1; j < BoardData.Y; j++)
                {
                    Brick block2 = BoardData.GetBlock(block.X, j);
                    bool canHit4 = block2.CanHitNext();
                    base.StartCoroutine(this.Co_HitBlockType(block2, false, default(Vector2), false));
                    if (!canHit4)
                    {
                        break;
                    }
                }
            }
            break;
        case BlockType.BOMB:
            SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Bomb_1);
            if (block.Data.CoverLevel <= 0)
            {
                FXPlayer.Instance.Show(FXType.BOMB, block.transform.position, false);
            }
            this.hitBlockCount++;
            if (block.Hit(new Action(this.AfterHit), false, default(Vector2)))
            {
                yield return new WaitForSeconds(0.3f);
                // Hits the eight cells around the bomb, skipping null cells, with no stop at
                // blockers. For a bomb at (2, 5) that covers columns 1 to 3 and rows 4 to 6.
                for (int i = block.X - 1; i <= block.X + 1; i++)
                {
                    for (int j = block.Y - 1; j <= block.Y + 1; j++)
                    {
                        Brick block2 = BoardData.GetBlock(i, j);
                        if (block2 != null)
                        {
                            if (block2 != block)
                            {
                                base.StartCoroutine(this.Co_HitBlockType(block2, false, default(Vector2), false));
                            }
                        }
                    }
                }
            }
            break;
        case BlockType.SEED:
            // Seeds take no hit here; HitSeedBlock counts them and calls HitSeed.
            break;
        // A rainbow hit by another effect empties itself, waits 0.3 s, then picks a random target
        // among bricks that are NORMAL, colored, uncovered and not already marked Rainbow. It runs
        // HitRainbow with that brick's type, NORMAL, and its color. With no such brick, it just
        // hits itself. The count was raised above, so either final Hit balances it.
        case BlockType.RAINBOW:
            this.hitBlockCount++;
            block.Empty = true;
            yield return new WaitForSeconds(0.3f);
            List<Brick> normalBlocks = new List<Brick>();
            for (int k = BoardData.Y - 1; k >= 0; k--)
            {
                for (int m = 0; m < BoardData.X; m++)
                {
                    Brick check = BoardData.GetBlock(m, k);
                    if (!check.IsEmpty() && !check.Rainbow && check.Data.Type == BlockType.NORMAL && check.Data.Color != BlockColor.NONE && check.Data.CoverLevel <= 0)
                    {
                        normalBlocks.Add(check);
                    }
                }
            }
            if (normalBlocks.Count > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, normalBlocks.Count);
                BlockType rtype = normalBlocks[randomIndex].Data.Type;
                BlockColor rcolor = normalBlocks[randomIndex].Data.Color;
                base.StartCoroutine(this.HitRainbow(block, rtype, rcolor));
            }
            else
            {
                block.Hit(new Action(this.AfterHit), false, default(Vector2));
            }
            break;
        }
        yield break;
    }

    /// <summary>
    /// Every increment of hitBlockCount must be matched by one call here, since the drop scan
    /// starts only when the count is exactly zero.
    /// </summary>
    private void AfterHit()
    {
        this.hitBlockCount--;
        UnityEngine.Debug.Log("hitBlockCount : " + this.hitBlockCount);
        if (this.hitBlockCount == 0)
        {
            BlockBoard.Instance.ScanDrop();
        }
    }
}
