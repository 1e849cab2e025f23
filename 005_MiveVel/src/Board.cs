/*
 * Base component holding grid width X, height Y and an empty, overridable Initialize.
 */
using UnityEngine;

public class Board : MonoBehaviour
{
    public int X;

    public int Y;

    public virtual void Initialize()
    {
    }
}
