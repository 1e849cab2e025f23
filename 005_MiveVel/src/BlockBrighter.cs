/*
 * Moves this trigger body up and down on a timer and sets each overlapping non-empty Brick's
 * brightness by how close it lies to a diagonal line through the body's centre. Start launches the
 * endless movement coroutine, OnTriggerStay2D sets the brightness every physics step, and
 * OnTriggerExit2D resets it to zero when a brick leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockBrighter : MonoBehaviour
{
    private Rigidbody2D rigid;
    private Dictionary<Brick, Coroutine> coroutines = new Dictionary<Brick, Coroutine>();

    private void Start()
    {
        rigid = GetComponent<Rigidbody2D>();

        StartCoroutine(UpAndDown());
    }

    private IEnumerator UpAndDown()
    {
        // Starts at -28 so the first trip goes down, and the sign flips after each trip so the
        // body travels back and forth between the same two heights.
        float movement = -28;
        while (true)
        {
            float move = 0;

            Vector2 position = new Vector2(transform.position.x, transform.position.y + movement);
            Vector2 begin = transform.position;

            while (move <= 1)
            {
                move += Time.deltaTime * 0.7f;
                rigid.MovePosition(Vector2.Lerp(begin, position, move));
                yield return null;
            }

            transform.position = position;
            movement *= -1;

            // Random.Range with int arguments excludes the upper bound, so the pause is 10 to 14
            // whole seconds.
            yield return new WaitForSeconds(Random.Range(10, 15));
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        Brick brick = collision.GetComponent<Brick>();
        if (brick == null) return;
        if (brick.Empty) return;

        float distance = Vector2.Distance(transform.position, brick.transform.position);
        float theta = Vector2.Angle(new Vector2(1, 1), brick.transform.position - transform.position);

        if (theta < 180)
        {
            theta = 180 - theta;
        }

        // Distance times the sine of the angle to (1,1) is the brick's perpendicular distance from
        // the diagonal line through this object.
        float k = Mathf.Sin(theta * Mathf.Deg2Rad);
        float center_k = distance * k;

        // Brightness is 0.35 divided by that distance: 1 unit gives 0.35, and 0.5 units gives 0.7,
        // which is clamped to 0.5.
        center_k = 3.5f / center_k * 0.1f;
        if (center_k <= 0) center_k = 1;

        center_k = Mathf.Clamp(center_k, 0, 0.5f);

        brick.Bright(center_k);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Brick brick = collision.GetComponent<Brick>();
        if (brick == null) return;
        if (brick.Empty) return;

        brick.Bright(0.0f);
    }
}
