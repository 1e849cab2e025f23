using UnityEngine;

// 보드판 위의 한 칸 (Grid 좌표)
public class Unit : MonoBehaviour
{
    [HideInInspector]
    public int X;

    [HideInInspector]
    public int Y;
}
