/*
 * Stores any object in a fixed x-by-y array. Get returns null for coordinates off the grid, while
 * Add and Remove index the array directly and throw there.
 */
using UnityEngine;

public class Grid
{
	private object [,] units;
	private int X;
	private int Y;

	public Grid(int x, int y)
	{
		X = x;
		Y = y;
		units = new object[x,y];
	}

	public void Add( int x, int y, object obj )
	{
		units[ x, y] = obj;
	}

	public void Add( Unit block)
	{
		units[ block.X, block.Y ] = block;
	}

	public void Remove( int x, int y )
	{
		units[ x, y] = null;
	}

	public object Get( int x, int y )
	{
		if ( x < 0 || x > X - 1 || y < 0 || y > Y -1 )
		{
			return null;
		}

		return units[x,y];
	}
}
