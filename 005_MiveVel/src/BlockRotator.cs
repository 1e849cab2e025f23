/*
 * Drops this trigger body 24 units when Animate is called and makes every non-empty Brick it
 * passes over rotate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockRotator : MonoBehaviour
{
    private Rigidbody2D rigid;
    /// <summary>
    /// Set in Awake to the last instance that woke, so other code can call Animate without a
    /// reference.
    /// </summary>
    public static BlockRotator Instance;

    private void Awake()
    {
        Instance = this;
        rigid = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {

    }

    public void Animate()
    {
        StartCoroutine(Down());
    }

    private IEnumerator Down()
    {
        yield return new WaitForSeconds(1);

        Vector2 position = new Vector2(transform.position.x, transform.position.y - 24);
        Vector2 begin = transform.position;

        float move = 0;

        while (move <= 1)
        {
            move += Time.deltaTime * 1.2f;
            rigid.MovePosition(Vector2.Lerp(begin, position, move));
            yield return null;
        }

        // After the drop, the local position is set to (0, 12), ready for the next Animate.
        transform.localPosition = new Vector2(0, 12);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Brick brick = collision.GetComponent<Brick>();
        if (brick == null) return;
        if (brick.Empty) return;

        brick.Rotate();
    }
}
