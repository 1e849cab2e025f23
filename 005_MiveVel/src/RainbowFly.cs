/*
 * Flies a rainbow effect from one brick to another along a randomly bent curve. It runs the
 * callback on arrival and returns to the idle pool a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainbowFly : MonoBehaviour
{
    public void Move(Brick origin, Brick target, System.Action afterMove)
    {
        transform.position = origin.transform.position;
        StartCoroutine(Co_Move(target.transform.position, afterMove));
    }

    private IEnumerator Co_Move(Vector2 target, System.Action afterMove)
    {
        // The control point is the midpoint of the path, moved sideways by up to 3 units.
        Vector2 center = Vector2.Lerp(transform.position, target, 0.5f);
        Vector2 dir = target - (Vector2)transform.position;

        Vector2 cross = new Vector2(dir.y, -dir.x).normalized;

        float distance = Vector2.Distance(target, transform.position);
        
        Vector2 startPoint = transform.position;
        Vector2 randPoint = center + cross * Random.Range(-3, 3.0f);

        float move = 0;

        while (true)
        {
            // A fixed rate of 1.2 per second makes every flight last about 0.83 seconds, whatever
            // the distance.
            move += Time.deltaTime * 1.2f;
            
            yield return null;

            Vector2 p1 = Vector2.Lerp(startPoint, randPoint, move);
            Vector2 p2 = Vector2.Lerp(randPoint, target, move);

            Vector2 p3 = Vector2.Lerp(p1, p2, move);

            if (move >= 1.0f)
            {
                break;
            }

            transform.position = p3;
        }

        transform.position = target;
        
        afterMove();

        // Stays at the target for one more second after the callback, so its animation can finish,
        // before it is pooled again under IDLE/RAINBOW_FLY.
        yield return new WaitForSeconds(1.0f);

        transform.parent = transform.parent.parent.parent.Find("IDLE").Find("RAINBOW_FLY");
        transform.position = new Vector2(200, 200);

        gameObject.SetActive(false);
    }
}
