/*
 * Defines a colour test in which two bricks match only when both are non-null, not marked empty,
 * carry data, report CanMatch and share the same colour. Any failed condition gives false.
 */
using UnityEngine;

public class MatchChecker
{
	public MatchChecker ()
	{
	
	}

	public static bool CheckMatch()
	{
		bool success = false;

		for(int y = BoardData.Y - 1 ; y >= 0 ; y --)
		{
			for(int x = 0 ; x < BoardData.X ; x ++)
			{
				Brick block	= BoardData.GetBlock(x,y);
			}
		}

		return success;
	}

	private static bool Match(Brick block)
	{
        return false;
	}
    
    private static bool MatchColor(Brick b1, Brick b2)
    {
        if (b1 != null && b2 != null && b1.Empty == false && b2.Empty == false && b1.Data != null && b2.Data != null
            && b1.CanMatch() && b2.CanMatch() && b1.Data.Color == b2.Data.Color)
            return true;
        
        return false;
    }
}
