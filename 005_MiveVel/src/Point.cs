// 떨어지는 블럭이 지나는 칸: 이 칸에서 다음으로 갈 방향 수 (PathFinder 가 쌓고 Brick 이 하나씩 씀)
public class Point
{
    public int Down;

    public int Left;

    public int Right;

    public Direction GetDropDirection()
    {
        if (Down > 0)
        {
            Down--;
            return Direction.DOWN;
        }

        if (Left > 0)
        {
            Left--;
            return Direction.LEFTDOWN;
        }

        if (Right > 0)
        {
            Right--;
            return Direction.RIGHTDOWN;
        }

        return Direction.NONE;
    }
}
