/*
 * Gives a short pulse when Up is called: the scale grows to about 1.2 and then shrinks back to 1.
 */
using UnityEngine;

public class MissionBeat : MonoBehaviour
{
    private bool up;

    public void Up()
    {
        up = true;
    }

    private void Update()
    {
        if (up)
        {
            // Grows at 5 units per second, so reaching 1.2 takes roughly 0.04 seconds, then
            // shrinks at twice that rate and snaps to exactly 1.
            float delta = Time.deltaTime * 5;
            transform.localScale += Vector3.one * delta;

            if (transform.localScale.x >= 1.2f)
            {
                up = false;
            }
        }
        else
        {
            if(transform.localScale.x > 1)
            {
                float delta = Time.deltaTime * 10;
                transform.localScale -= Vector3.one * delta;
            }
            else
            {
                transform.localScale = Vector3.one;
            }
        }
    }
}
