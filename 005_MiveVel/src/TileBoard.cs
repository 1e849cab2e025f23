/*
 * Builds the tile layer under the blocks from a level and wears down box tiles as blocks break on
 * them. SetTiles makes one GameObject per cell, row by row, placed at (x, -y) so row 0 is on top,
 * and fills BoardData.TileGrid. HitTile scores a hit, lowers the tile's level and, at 0, turns it
 * normal and counts a tile mission.
 */
using Puzzle_Data;
using UnityEngine;

public class TileBoard : MonoBehaviour
{
    public static TileBoard Instance;

    void Awake()
    {
        Instance = this;
    }

    //레벨의 타일 배치
    public void SetTiles(Data_Level level)
    {
        BoardData.TileGrid = new Grid(level.column, level.row);
        for (int y = 0; y < level.row; y++)
        {
            for (int x = 0; x < level.column; x++)
            {
                // Row-major, as in StageLoader: (2, 1) on a 7-wide board is index 9.
                BlockData data = level.List_Block[y * level.column + x];

                GameObject obj = new GameObject(string.Format("{0}_{1}", x, y));
                obj.transform.parent = transform;
                obj.transform.position = new Vector2(x, -y);

                Tile tile = obj.AddComponent<Tile>();
                tile.X = x;
                tile.Y = y;
                switch (data.Tile_kind)
                {
                    case Tile_Puzzle.Tile_Kind.Decrease:
                        tile.Type = TileType.BOX;
                        tile.Level = data.Tile_hp;
                        break;
                    case Tile_Puzzle.Tile_Kind.Normal:
                        tile.Type = TileType.NORMAL;
                        break;
                    // Any other kind gets an inactive tile of type NONE, so each cell still has a
                    // Tile.
                    default:
                        tile.Type = TileType.NONE;
                        obj.SetActive(false);
                        break;
                }
                BoardData.TileGrid.Add(tile);
            }
        }
    }

    //블럭이 깨진 칸의 타일 때리기
    public void HitTile(int x, int y)
    {
        Tile tile = BoardData.GetTile(x, y);
        // Only BOX tiles take hits; a missing or already normal tile is left as it is.
        if (tile == null || tile.Type != TileType.BOX)
        {
            return;
        }

        ComboScore.HitTile(tile);
        tile.Level--;
        // A tile at Level 1 clears on this hit; the mission is counted once, because the type is
        // no longer BOX and later hits return early.
        if (tile.Level <= 0)
        {
            tile.Type = TileType.NORMAL;
            BoardData.MissionManager.Mission_TileClear();
        }
    }
}
