/*
 * Flies a block sprite from a brick to a target point along a curved path, spinning and shrinking
 * it on the way. FXPlayer sets the sprite colour through Set and then calls Move. At the end the
 * object runs the callback, puts itself back in the idle pool and deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockFly : MonoBehaviour
{
    public SpriteRenderer blockRenderer;

    public void Set(BlockColor color)
    {
        blockRenderer.sprite = PuzzleSprite.Instance.GetBlockSprite(color);
    }

    public void Move(Brick origin, Vector2 target, System.Action afterMove)
    {
        transform.position = origin.transform.position;
        StartCoroutine(Co_Move(target, afterMove, FXPlayer.Instance.GlobalSpeed));
    }

    private IEnumerator Co_Move(Vector2 target, System.Action afterMove, float speed)
    {
        // The control point of a quadratic Bezier sits 30% of the way along the line and is moved
        // sideways by up to 3 units, so each flight bends differently.
        Vector2 center = Vector2.Lerp(transform.position, target, 0.3f);
        Vector2 dir = target - (Vector2)transform.position;

        Vector2 cross = new Vector2(dir.y, -dir.x).normalized;

        float distance = Vector2.Distance(target, transform.position);

        Vector2 startPoint = transform.position;
        Vector2 randPoint = center + cross * Random.Range(-3, 3.0f);

        float rotateValue = Random.Range(-10, 10.0f);

        float move = 0;

        while (true)
        {
            // Longer flights advance more slowly: at distance 10 the rate is 1.0 per second, so
            // the flight takes about one second, and at distance 20 it takes about two.
            move += Time.deltaTime * (1.5f - distance * 0.05f);
 
            yield return null;

            Vector2 p1 = Vector2.Lerp(startPoint, randPoint, move);
            Vector2 p2 = Vector2.Lerp(randPoint, target, move);

            // Lerping between the two lerps gives the point on the Bezier curve at parameter move.
            Vector2 p3 = Vector2.Lerp(p1, p2, move);

            if (move >= 1.0f)
            {
                break;
            }

            transform.position = p3;

            float rotation = rotateValue * Time.deltaTime * 10.0f;
            blockRenderer.transform.Rotate(new Vector3(0, 0, rotation));

            float scale = 1.0f - 0.1f * move;
            blockRenderer.transform.localScale = Vector2.one * scale;
        }

        transform.position = target;

        afterMove();

        // Assumes the object is parented under WORKING/BLOCK_FLY inside FXPlayer, as GetFXObject
        // sets it, so three levels up is FXPlayer and the object moves back to the idle pool.
        transform.parent = transform.parent.parent.parent.Find("IDLE").Find("BLOCK_FLY");
        transform.position = new Vector2(200, 200);

        gameObject.SetActive(false);
    }
}
