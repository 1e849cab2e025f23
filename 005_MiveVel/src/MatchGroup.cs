/*
 * Collects same-coloured bricks into a match group and turns the group's shape into a board
 * effect. Crush tries patterns from strongest to weakest and stops at the first that matches. A
 * connected line of five makes a rainbow block, and a row and a column of three crossing each
 * other make a bomb. A line of four makes a horizontal or vertical line block, and a line of three
 * is hit as a plain match unless special is set. Lines are found by bucketing the group's bricks
 * by row and by column and checking that each bucket has no gaps.
 */
using System.Collections.Generic;
using UnityEngine;
using Crush = System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Brick>>;

public class MatchGroup
{
    public BlockColor Color;
	public List<Brick> Group;
	/// <summary>
	/// Evaluated once per group, so every brick added gets the same random tint through groupColor.
	/// </summary>
	Color randColor = new Color (Random.Range (0f,1f), Random.Range (0f,1f), Random.Range(0f,1f));


	public MatchGroup()
	{
		
	}

	public void Add(Brick block)
	{
		// Group stays null until the first Add, so Remove, Count and Crush need at least one Add
		// before use.
		if(Group == null)
			Group = new List<Brick>();
		
		if(Group.Contains(block))
			return;
		
		// Points the brick at this group without taking it out of any earlier group's list, so
		// AddGroup leaves the source group's list unchanged.
		block.Group = this;
        block.groupColor(randColor);
		Group.Add(block);	
	}

	public void AddGroup(MatchGroup g)
	{
		foreach(Brick units in g.Group)
		{
			Add (units);	
		}
	}

	public void Remove(Brick block)
	{
		Group.Remove(block);
	}

	public int Count()
	{
		return Group.Count;
	}

	public bool Crush(bool special = false)
	{
		bool crushed = false;

		if(CheckLine(5))
			return true;

		if(CheckNlinkN(3))
			return true;

        if (CheckLine(4))
            return true;

        // With special set, a plain three is not crushed, so only the patterns that create special
        // blocks can succeed.
        if (!special && CheckLine(3))
            return true;

        return crushed;
	}

	private bool CheckLine(int n)
	{
		bool crushed = false;

		if(Group.Count < n)
			return false;

		Dictionary< int, List<Brick> > horizontalLines = new Dictionary< int, List<Brick> >();

		// Each row bucket holds every group brick with that Y, not only adjacent ones.
		// LineConnected later rejects rows with gaps.
		foreach(Brick block in Group)
		{
			if(horizontalLines.ContainsKey(block.Y) == false)
				horizontalLines.Add (block.Y, new List<Brick>() );

			horizontalLines[ block.Y ].Add( block );
		}

		// Rows and columns are both checked, and either one succeeding makes the result true, so
		// one call can act on lines in both directions.
		if(CheckLine( horizontalLines, n, true ))
			crushed = true;

		Dictionary<int, List<Brick>> verticalLines = new Dictionary< int, List<Brick> >();
		
		foreach(Brick block in Group)
		{
			if (verticalLines.ContainsKey(block.X) == false)
				verticalLines.Add (block.X, new List<Brick>() );
				
			verticalLines[ block.X ].Add( block );
		}
		
		if( CheckLine( verticalLines, n, false ) )
			crushed = true;
	
		return crushed;
	}

	private bool CheckLine( Dictionary<int, List< Brick > > lines, int count, bool horizontal)
	{
		bool matched = false;
		List<Brick> ret = new List<Brick>();
		
		foreach( KeyValuePair< int, List<Brick> > kvpair in lines)
		{
			List<Brick> line = lines[kvpair.Key];
			
			// For counts 3, 4 and 5, ret is handed on and cleared after each qualifying line, so
			// every line gets its own special block or hit.
			if(line.Count >= count && LineConnected( line ))
			{
				matched = true;

				foreach(Brick b in line)
				{
					if(ret.Contains(b) == false)
					{
						ret.Add(b);
					}
				}

				if(count == 5)
				{
                    BlockBoard.Instance.CreateSpecialBlock(BlockType.RAINBOW, Color, ret);
                    ret.Clear();
                }
				else if(count == 4)
				{
                    BlockBoard.Instance.CreateSpecialBlock((horizontal) ? BlockType.LINE_HORIZONTAL : BlockType.LINE_VERTICAL, 
                        Color, 
                        ret);
                    ret.Clear();
				}
                else if(count == 3)
                {
                    BlockBoard.Instance.HitBlock (ret);
                    ret.Clear();
                }
			}
			
		}
		
		return matched;
	}

	private bool CheckNlinkN(int n)
	{
		// Two lines of n sharing one brick need 2n-1 bricks, which is 5 for n = 3.
		if(Group.Count < n * 2 - 1)
			return false;
		
		Dictionary<int, List<Brick>> horizontalLines = new Dictionary< int, List<Brick> >();
		Dictionary<int, List<Brick>> verticalLines = new Dictionary< int, List<Brick> >();
		
		foreach(Brick block in Group)
		{
			if ( horizontalLines.ContainsKey( block.Y ) == false )
				horizontalLines.Add( block.Y, new List<Brick>() );
		
			if ( verticalLines.ContainsKey( block.X ) == false )
				verticalLines.Add( block.X, new List<Brick>() );
				
			horizontalLines[ block.Y ].Add( block );	
			verticalLines[ block.X ].Add( block );
		}
	
		// 가로/세로에 n개 이상이 존재하는 지 판단한다.
		List<Brick> connected = new List<Brick>();

		bool matched = false;

		foreach( KeyValuePair< int, List< Brick > > hkvpair in horizontalLines )
	    {
			List<Brick> horizontalLine = horizontalLines[hkvpair.Key];
			
			if(horizontalLine.Count >= n && LineConnected( horizontalLine ))
			{
                foreach (Brick horizontalBlock in horizontalLine)
				{
                    // Looks for a column through a brick of a connected row. The first crossing
                    // found stops both loops, so at most one cross is handled per call.
                    List<Brick> verticalLine = verticalLines[horizontalBlock.X];
					
					if (verticalLine.Count >= n && LineConnected (verticalLine))
					{
                        // The shared brick is stamped with a freshly incremented board-wide step
                        // number.
                        BoardData.BlockWorkStep++;
						
                        horizontalBlock.BlockWorkStep = BoardData.BlockWorkStep;

                        foreach (Brick block in horizontalLine)
	                    {
							if(!connected.Contains(block))
								connected.Add(block);
	                    }
						
						foreach(Brick vBlock in verticalLine)
					    {
						  	if(!connected.Contains(vBlock))
								connected.Add(vBlock);
                        }

						matched = true;
						break;
					}
				}
					
				if(matched) break;
			}
		}
		
		// Only n = 3 creates a bomb, while the return value still reports whether a crossing was
		// found.
		if (connected.Count > 0 && n == 3)
		{
            BlockBoard.Instance.CreateSpecialBlock(BlockType.BOMB, Color, connected);
		}

        return connected.Count > 0;
	}

    // 두줄 x 두줄
    private bool Check2by2()
    {
		if(Group.Count < 4)
			return false;
		
		Grid grid = new Grid(BoardData.X, BoardData.Y);
		
		foreach(Brick block in Group)
		{
			grid.Add(block);
		}

		List<Brick> ret = new List<Brick>();

		foreach(Brick block in Group)
		{
			// The grid holds only group bricks, so Get finds a neighbour only if it belongs to
			// this group, and it returns null past the board edge. The break keeps just the first
			// square found.
			Brick right = (Brick)grid.Get(block.X + 1, block.Y);
			Brick up = (Brick)grid.Get(block.X, block.Y + 1);
			Brick rightUp = (Brick)grid.Get(block.X + 1, block.Y + 1);

            if( right != null && up != null && rightUp != null )
			{
                ret.Add(block);
				ret.Add(right);
				ret.Add (up);
				ret.Add (rightUp);

                break;
			}
		}

		BlockBoard.Instance.HitBlock (ret);

		return ret.Count > 0;
    }

    private bool LineConnected(List<Brick> line)
    {
        for (int i = 0; i < line.Count; i++)
        {
            for (int j = 0; j < line.Count; j++)
            {
                // Every pair must lie within line.Count - 1 of each other. Example: X values 2, 3,
                // 4 have a widest gap of 2, within 2, so they pass, while 2, 3, 5 have a gap of 3
                // and fail.
                if (BlockDist(line[i], line[j]) > line.Count - 1)
                    return false;
            }
        }
        
        return true;
    }

    private int BlockDist(Brick a, Brick b)
    {
        // Rounded straight-line distance, which within one row or column equals the difference in
        // the changing coordinate.
        return (int)Mathf.Round(Vector2.Distance(new Vector2(a.X, a.Y), new Vector2(b.X, b.Y)));
    }
}
