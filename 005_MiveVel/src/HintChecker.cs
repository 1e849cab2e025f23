/*
 * Finds the best move to suggest to the player by scoring candidate moves on the board and
 * returning the top one as a HintData. HintSpecialMatch pairs each scoring brick with its four
 * neighbours and rates each pair by the sum of their block scores. HintNormalMatch tries every
 * movable brick and asks HintNormal to check the four cells next to it. HintNormal passes rotated
 * sets of nearby bricks to HintNormalDetail, which rates the line or shape the brick would
 * complete after moving into that cell. A result with Score 0 means no candidate qualified.
 */
using System.Collections.Generic;
using UnityEngine;
using MiveVel.Observer;
using DG.Tweening;
using UnityEngine.UI;

public class HintChecker
{
    public HintChecker()
    {
        
    }

    public static HintData HintSpecialMatch()
    {
        // Starts at Score 0, and only strictly higher pairs replace it. A pair summing to 0 or
        // less is never chosen, and among equal scores the first found (lowest y, then lowest x)
        // is kept.
        HintData maxData = new HintData();
        
        for (int y = 0; y < BoardData.Y; y++)
        {
            for (int x = 0; x < BoardData.X; x++)
            {
                Brick active = BoardData.GetBlock(x, y);

                // Bricks with no block score cannot start a pair. HintSpecial still accepts a
                // zero-score neighbour when the active brick is an uncovered rainbow and the
                // neighbour is an uncovered normal brick.
                if (active.BlockScore() <= 0)
                    continue;        
                
                Brick right = BoardData.GetBlock(active.X + 1, active.Y);
                Brick up = BoardData.GetBlock(active.X, active.Y + 1);
                Brick left = BoardData.GetBlock(active.X - 1, active.Y);
                Brick first = BoardData.GetBlock(active.X, active.Y - 1);
             
                // A missing neighbour or one without data yields an empty HintData with Score 0,
                // which never wins.
                HintData hData = HintSpecial(active, right);
                if(hData.Score > maxData.Score)
                    maxData = hData;
                hData = HintSpecial(active, up);
                if(hData.Score > maxData.Score)
                    maxData = hData;
                hData = HintSpecial(active, left);
                if(hData.Score > maxData.Score)
                    maxData = hData;
                hData = HintSpecial(active, first);
                if(hData.Score > maxData.Score)
                    maxData = hData;
            }
        }
            

        return maxData;
    }

    static HintData HintSpecial(Brick b1, Brick b2)
    {
        HintData data = new HintData();

        if (b1 == null || b2 == null || b1.Data == null || b2.Data == null)
            return data;

        // Two scoring bricks side by side form a pair worth the sum of both scores. Target is the
        // neighbour's cell, so the active brick is the one to move.
        if (b2 != null && b2.BlockScore() > 0)
        {
            data.Score = b1.BlockScore() + b2.BlockScore();
            data.Active = b1;
            data.Target = new Vector2(b2.X, b2.Y);
            data.Passives.Add(b2);
        }
        else if (b1.Data.Type == BlockType.RAINBOW && b1.Data.Cover == CoverType.NONE && b2.Data.Type == BlockType.NORMAL
            && b2.Data.Cover == CoverType.NONE)
        {
            // Reached only when the neighbour has no score, so the sum here is the rainbow's score
            // plus the normal brick's.
            data.Score = b1.BlockScore() + b2.BlockScore();
            data.Active = b1;
            data.Target = new Vector2(b2.X, b2.Y);
            data.Passives.Add(b2);
        }

        return data;
    }

    public static HintData HintNormalMatch()
    {
        HintData maxData = new HintData();

        // Rows run from the largest y down to 0, so among equal scores the brick in the
        // higher-numbered row is kept. A result of 600 or more stops the scan, because no tier in
        // HintNormalDetail ranks above 600.
        for (int y = BoardData.Y - 1; y >= 0; y--)
        {
            for (int x = 0; x < BoardData.X; x++)
            {
                Brick block = BoardData.GetBlock(x, y);

                if (!block.CanMove())
                    continue;
                
                HintData hData = HintNormal(block);
                if (hData.Score > maxData.Score)
                {
                    maxData = hData;
                    
                    if (maxData.Score >= 600)
                        return maxData;
                }
                    
            }
        }
        
        return maxData;
    }

    static HintData HintNormal(Brick block)
    {
        int x = block.X;
        int y = block.Y;

        // Collects the 24 cells the four direction checks read, as offsets from (x,y) reaching up
        // to three cells away. Each call below reuses them turned a quarter turn.
        Brick b1 = BoardData.GetBlock(x - 1, y - 1);
        Brick b2 = BoardData.GetBlock(x - 2, y - 1);
        Brick b3 = BoardData.GetBlock(x - 1, y - 2);
        Brick b4 = BoardData.GetBlock(x + 0, y - 1);
        Brick b5 = BoardData.GetBlock(x + 0, y - 2);
        Brick b6 = BoardData.GetBlock(x + 0, y - 3);
        Brick b7 = BoardData.GetBlock(x + 1, y - 1);
        Brick b8 = BoardData.GetBlock(x + 2, y - 1);
        Brick b9 = BoardData.GetBlock(x + 1, y - 2);
        Brick b10 = BoardData.GetBlock(x + 1, y + 0);
        Brick b11 = BoardData.GetBlock(x + 2, y + 0);
        Brick b12 = BoardData.GetBlock(x + 3, y + 0);
        Brick b13 = BoardData.GetBlock(x + 1, y + 1);
        Brick b14 = BoardData.GetBlock(x + 2, y + 1);
        Brick b15 = BoardData.GetBlock(x + 1, y + 2);
        Brick b16 = BoardData.GetBlock(x + 0, y + 1);
        Brick b17 = BoardData.GetBlock(x + 0, y + 2);
        Brick b18 = BoardData.GetBlock(x + 0, y + 3);
        Brick b19 = BoardData.GetBlock(x - 1, y + 1);
        Brick b20 = BoardData.GetBlock(x - 2, y + 1);
        Brick b21 = BoardData.GetBlock(x - 1, y + 2);
        Brick b22 = BoardData.GetBlock(x - 1, y + 0);
        Brick b23 = BoardData.GetBlock(x - 2, y + 0);
        Brick b24 = BoardData.GetBlock(x - 3, y + 0);

	    HintData maxData = new HintData();
		
        // Slot (x,y-1): b1 and b2 are (x-1,y-1) and (x-2,y-1), and b3 and b4 are (x+1,y-1) and
        // (x+2,y-1). b5 and b6 lie along the column at y-2 and y-3, b7 is (x-1,y-2), and the
        // fallback slot is (x-1,y).
        HintData hData = HintNormalDetail(block, b1, b2, b7, b8, b5, b6, b3, b4, b22);
        if(hData.Score > maxData.Score)
        {
            maxData = hData;
            
            if(maxData.Score >= 600)
                return maxData;
        }
            
        
        // Same layout turned for slot (x+1,y): the side pairs sit in column x+1 on either side,
        // the crossing pair is (x+2,y) and (x+3,y), and the fallback slot is (x,y-1).
        hData = HintNormalDetail(block, b7, b9, b13, b15, b11, b12, b8, b10, b4);
        if(hData.Score > maxData.Score)
        {
            maxData = hData;
            
            if(maxData.Score >= 600)
                return maxData;
        }

        
        // Same layout turned for slot (x,y+1), with fallback slot (x+1,y).
        hData = HintNormalDetail(block, b13, b14, b19, b20, b17, b18, b15, b16, b10);
        if(hData.Score > maxData.Score)
	    {
            maxData = hData;

            if(maxData.Score >= 600)
                return maxData;
	    }

        
        // Same layout turned for slot (x-1,y), with fallback slot (x,y+1).
        hData = HintNormalDetail(block, b19, b21, b1, b3, b23, b24, b20, b22, b16);
        if(hData.Score > maxData.Score)
        {
            maxData = hData;

            if(maxData.Score >= 600)
                return maxData;  
        }

		return maxData;
    }

    /// <summary>
    /// Rates moving b into slot1, where it lands between pairs b1,b2 and b3,b4 on one line and in
    /// front of pair b5,b6 on the crossing line. Failing that, it rates moving b into slot2, where
    /// it lines up with b1 and b7. The first pattern that matches, checked from the highest tier
    /// down, decides the result.
    /// </summary>
    static HintData HintNormalDetail(Brick b, Brick b1, Brick b2, Brick b3, Brick b4, Brick b5, Brick b6, Brick b7, Brick slot1, Brick slot2)
    {
        HintData data = new HintData();
        data.Active = b;

        // match13 takes the nearer brick from each side, so b would sit in the middle of a three.
        bool match12 = BoardData.MatchColor(b, b1) && BoardData.MatchColor(b, b2);
        bool match34 = BoardData.MatchColor(b, b3) && BoardData.MatchColor(b, b4);
        bool match13 = BoardData.MatchColor(b, b1) && BoardData.MatchColor(b, b3);
        bool match56 = BoardData.MatchColor(b, b5) && BoardData.MatchColor(b, b6);

        // Tiers: 600 for five in a line, 500 for an L or T joining two pairs, 400 for four in a
        // line and 300 for three, each plus the block scores of b and the bricks it joins.
        // Example: with slot (3,4) and matching colors at (1,4), (2,4), (4,4) and (5,4), the first
        // branch gives 600 plus five block scores, Target (3,4) and four Passives.
        if (slot1 != null && slot1.CanMove())
        {
            if (match12 && match34) // 5밑에 5를 놓잖아!!
            {
                data.Score = 600;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b2.BlockScore();
                data.Score += b3.BlockScore();
                data.Score += b4.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b2);
                data.Passives.Add(b3);
                data.Passives.Add(b4);

                return data;
            }
            else if (match12 && match56)
            {
                data.Score = 500;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b2.BlockScore();
                data.Score += b5.BlockScore();
                data.Score += b6.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b2);
                data.Passives.Add(b5);
                data.Passives.Add(b6);

                return data;
            }
            else if (match34 && match56)
            {
                data.Score = 500;
                data.Score += b.BlockScore();
                data.Score += b3.BlockScore();
                data.Score += b4.BlockScore();
                data.Score += b5.BlockScore();
                data.Score += b6.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b3);
                data.Passives.Add(b4);
                data.Passives.Add(b5);
                data.Passives.Add(b6);

                return data;
            }
            else if (match13 && match56)
            {
                data.Score = 500;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b3.BlockScore();
                data.Score += b5.BlockScore();
                data.Score += b6.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b3);
                data.Passives.Add(b5);
                data.Passives.Add(b6);

                return data;
            }
            else if (match12 && BoardData.MatchColor(b, b3))
            {
                data.Score = 400;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b2.BlockScore();
                data.Score += b3.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b2);
                data.Passives.Add(b3);

                return data;
            }
            else if (match34 && BoardData.MatchColor(b, b1))
            {
                data.Score = 400;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b3.BlockScore();
                data.Score += b4.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b3);
                data.Passives.Add(b4);

                return data;
            }
            else if (match12) // 3밑에 3을 놓는다.
            {
                data.Score = 300;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b2.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b2);

                return data;
            }
            else if (match34)
            {
                data.Score = 300;
                data.Score += b.BlockScore();
                data.Score += b3.BlockScore();
                data.Score += b4.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b3);
                data.Passives.Add(b4);

                return data;
            }
            else if (match13)
            {
                data.Score = 300;
                data.Score += b.BlockScore();
                data.Score += b1.BlockScore();
                data.Score += b3.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b1);
                data.Passives.Add(b3);

                return data;
            }
            else if (match56)
            {
                data.Score = 300;
                data.Score += b.BlockScore();
                data.Score += b5.BlockScore();
                data.Score += b6.BlockScore();
                
                data.Target = new Vector2(slot1.X, slot1.Y);
                data.Passives.Add(b5);
                data.Passives.Add(b6);

                return data;
            }
        }

        // Reached when slot1 cannot move or matched nothing. Moved into slot2, b lines up with b1
        // and b7 in a straight three worth 300.
        if (slot2 != null && slot2.CanMove() && BoardData.MatchColor(b, b1) && BoardData.MatchColor(b, b7))
        {
            data.Score = 300;
            data.Score += b.BlockScore();
            data.Score += b1.BlockScore();
            data.Score += b7.BlockScore();
            
            data.Target = new Vector2(slot2.X, slot2.Y);
            data.Passives.Add(b1);
            data.Passives.Add(b7);

            return data;
        }

        // Returns Score 0 with Active still set to b and no Target, which HintNormal's strict
        // comparison never picks.
        return data;
    }
}

/// <summary>
/// Result of a hint search: Score ranks candidates, Active is the brick to move, Target is the cell
/// it moves to, and Passives are the bricks it would match with.
/// </summary>
public class HintData
{
    public int Score;
    public Brick Active;
    public Vector2 Target;
    /// <summary>
    /// Created per instance, so each candidate starts with its own empty list.
    /// </summary>
    public List<Brick> Passives = new List<Brick>();
}
