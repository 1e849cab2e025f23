/*
 * Pushes the sprites of each non-empty, droppable brick that enters this trigger away from the
 * bomb's centre and then pulls them back. Bricks closer to the bomb are pushed further. The Brick
 * object stays where it is, and only its child sprites move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public enum BombType
    {
        SIZE3X3, SIZE5X5
    }

    public BombType Type;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Brick brick = collision.GetComponent<Brick>();
        if (brick == null) return;
        if (!brick.CanDrop()) return;

        if (brick.Empty)
        {
            return;
        }

        // Push length falls off with distance: a brick 4 units away gets (10 - 4) * 0.03 = 0.18
        // units.
        float distance = (10 - Vector2.Distance(transform.position, collision.transform.position)) * 0.03f;

        Vector2 moveDir = (Vector2)((brick.transform.position - transform.position).normalized * distance);

        // A brick exactly at the bomb's centre has no direction, so it is skipped.
        if (moveDir == Vector2.zero)
        {
            return;
        }

        StartCoroutine(Co_Move(brick, moveDir, 0.2f));
    }


    private IEnumerator Co_Move(Brick block, Vector2 dir, float dist)
    {
        Transform spr1 = block.transform.Find("blockSprite");
        Transform spr2 = block.transform.Find("coverSprite");

        float dis = Vector2.Distance(Vector2.zero, dir);

        float move = 0;

        // Moves the sprites outward until 90% of the push length is covered, then moves them back
        // until under 10% is left, and finally snaps both to the brick's origin to remove the
        // leftover error.
        while (move <= dis * 0.9f)
        {
            Vector3 tmp = dir * Time.deltaTime * 7;

            move += Vector2.Distance(Vector2.zero, tmp);

            spr1.transform.position += tmp;
            spr2.transform.position += tmp;

            yield return null;
        }

        while (move >= dis * 0.1f)
        {
            Vector3 tmp = dir * Time.deltaTime * 7;

            move -= Vector2.Distance(Vector2.zero, tmp);

            spr1.transform.position -=  tmp;
            spr2.transform.position -= tmp;

            yield return null;
        }

        spr1.transform.localPosition = Vector2.zero;
        spr2.transform.localPosition = Vector2.zero;
    }
}
