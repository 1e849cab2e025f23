/*
 * Keeps the puzzle score and a combo counter in static state, so every caller adds to one shared
 * total. The hit methods add fixed points chosen by block type, cover type and level, or tile
 * level, and normal blocks earn more as the combo counter rises. Combo raises the counter and,
 * from 4 upward, switches the character to its action animation. ComboResult shows praise for the
 * count reached, returns the character to idle and sets the counter back to 1. Clear zeroes both,
 * then loads a stored score when puzzle saving is on.
 */
using UnityEngine;
using MiveVel.Observer;
using DG.Tweening;
using UnityEngine.UI;

public class ComboScore
{
    /// <summary>
    /// Observable total. Every addition in this class goes through the score property below, while
    /// Clear sets it directly.
    /// </summary>
    public static Subject<int> Score = new Subject<int>(0, StaticID.Combo_Score);
    static int score
    {
        get { return ComboScore.Score.Get_value(); }
        set { ComboScore.Score.Set_value(value); }
    }

    /// <summary>
    /// Starts at 1 and is reset to 1, not 0, so the first normal block after a reset earns the
    /// lowest tier.
    /// </summary>
    private static int comboCount = 1;

    public static void HitBlock(Brick block)
    {
        BlockType type = block.Data.Type;
        switch (type)
        {
            case BlockType.NORMAL:
                // Example: after a reset, two Combo calls leave the count at 3, so each normal
                // block adds 20. Counts 1, 2 and 4 give 5, 10 and 30, and any other count gives
                // 45.
                switch (comboCount)
                {
                    case 1:
                        score += 5;
                        break;
                    case 2:
                        score += 10;
                        break;
                    case 3:
                        score += 20;
                        break;
                    case 4:
                        score += 30; 
                        break;
                    default:
                        score += 45; 
                        break;
                }

                break;
            case BlockType.LINE_HORIZONTAL:
                score += 50;
                break;
            case BlockType.LINE_VERTICAL:
                score += 50;
                break;
            case BlockType.BOMB:
                score += 70;
                break;
            case BlockType.RAINBOW:
                score += 100;
                break;
            case BlockType.CAKE:
                // Lower levels pay more: level 3 adds 50, level 2 adds 70 and level 1 adds 100,
                // while any other level adds nothing. Stone uses the same table.
                switch (block.Data.BlockLevel)
                {
                    case 3:
                        score += 50;
                        break;
                    case 2:
                        score += 70;
                        break;
                    case 1:
                        score += 100;
                        break;
                }
                break;
            case BlockType.STONE:
                switch (block.Data.BlockLevel)
                {
                    case 3:
                        score += 50;
                        break;
                    case 2:
                        score += 70;
                        break;
                    case 1:
                        score += 100;
                        break;
                }
                break;
            case BlockType.SEED:
                score += 300;
                break;
        }
    }
    
    public static void HitCover(Brick block)
    {
        CoverType type = block.Data.Cover;
        switch (type)
        {
            case CoverType.ICE:
                // Covers follow the same inverse scale with larger values. A level outside 1 to 3,
                // or any cover type other than ice and vine, leaves the score unchanged.
                switch (block.Data.CoverLevel)
                {
                    case 3:
                        score += 60;
                        break;
                    case 2:
                        score += 90;
                        break;
                    case 1:
                        score += 130;
                        break;
                }
                break;
            case CoverType.VINE:
                switch (block.Data.CoverLevel)
                {
                    case 3:
                        score += 75;
                        break;
                    case 2:
                        score += 120;
                        break;
                    case 1:
                        score += 150;
                        break;
                }
                break;
        }
    }

    public static void HitTile(Tile tile)
    {
        TileType type = tile.Type;
        switch (type)
        {
            case TileType.BOX:
                // Only box tiles score, on the same 60, 90, 130 scale as ice.
                switch (tile.Level)
                {
                    case 3:
                        score += 60;
                        break;
                    case 2:
                        score += 90;
                        break;
                    case 1:
                        score += 130;
                        break;
                }
                break;
        }
    }

    public static void AddScore(int add)
    {
        score += add;
    }

    public static void Bonus()
    {
        score += 250;
    }

    public static void Clear()
    {
        ComboScore.Score.Set_value(0);
        comboCount = 1;
        
        // Zeroing first keeps the score at 0 when saving is off. When saving is on, the stored
        // value replaces it, and PlayerPrefs.GetInt yields 0 if the key was never written.
        if (UserInfo.SavePuzzle)
        {
            int saveScore = PlayerPrefs.GetInt(Const.User_Key.SaveScore.GetDescription());
            ComboScore.Score.Set_value(saveScore);
        }
    }
    
    public static void ComboResult(bool showFX = true)
    {
        if (showFX)
        {
            // Counts up to 2 show nothing, and 3, 4 and 5 show rising praise with the combo sound.
            // A count of 6 or more shows the top effect with a voice clip named from
            // UserInfo.User_RepCharacter instead.
            switch (comboCount)
            {
                case 0:
                case 1:
                case 2:
                    break;
                case 3:
                    FXPlayer.Instance.Show(UIFxType.NICE);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Combo);
                    break;
                case 4:
                    FXPlayer.Instance.Show(UIFxType.BRAVO);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Combo);
                    break;
                case 5:
                    FXPlayer.Instance.Show(UIFxType.PERFECT);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Combo);
                    break;
                default:
                    FXPlayer.Instance.Show(UIFxType.FANTASTIC);
                    SoundManager.instance.Voice_Play($"voice_{UserInfo.User_RepCharacter}_5");
                    break;
            }    
        }
        
        
        // Runs even when showFX is false, so a silent result still returns the character to idle
        // and ends the combo.
        PuzzleManager_CL.Instance.Play_SDCharacter(SD_Controller.Anim_State.Idle);   
        
        comboCount = 1;
    }

    public static void Combo()
    {
        comboCount++;
        
        // Fires on every call once the count is 4 or more, and the animation stays until
        // ComboResult sets Idle.
        if (comboCount >= 4)
            PuzzleManager_CL.Instance.Play_SDCharacter(SD_Controller.Anim_State.Action);   
    }
}
