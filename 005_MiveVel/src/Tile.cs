// 블럭 아래 깔린 타일
public class Tile : Unit
{
    public TileType Type;

    public int Level;
}
