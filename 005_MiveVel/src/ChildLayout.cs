/*
 * Places each child one unit apart along a row or a column, in sibling order.
 */
using UnityEngine;

public class ChildLayout : MonoBehaviour
{
    public enum Direction
    {
        HORIZONTAL,
        VERTICAL
    }

    public Direction SortDirection;

    /// <summary>
    /// dividor stays 0, so positions come from the sibling index alone: x is 0, 1, 2 horizontally,
    /// and y is 0, -1, -2 vertically.
    /// </summary>
    public void Sort()
    {
        float dividor = 0f;

        foreach (Transform child in transform)
        {
            if (this.SortDirection == Direction.HORIZONTAL)
            {
                child.localPosition = new Vector3(dividor + child.GetSiblingIndex(), 0);
            }
            else if (this.SortDirection == Direction.VERTICAL)
            {
                child.localPosition = new Vector3(0, dividor - child.GetSiblingIndex());
            }
        }
    }
}
