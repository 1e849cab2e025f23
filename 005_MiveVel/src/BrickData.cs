/*
 * Per-brick state: color, type, cover kind, block level and cover level.
 */
using System;

public class BrickData
{
    public BlockColor Color;

    public BlockType Type;

    public CoverType Cover;

    public int BlockLevel;

    public int CoverLevel;
}
