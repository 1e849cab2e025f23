/*
 * Pairs a brick with the drop type it should use.
 */
using UnityEngine;

public class DropBlockInfo
{
	public Brick DropBlock;
	public DropType Type;
}
