/*
 * Moves this object onto the Goal object's position every frame.
 */
using UnityEngine;

public class TutorialFinger : MonoBehaviour
{
    public GameObject Goal;

    void Update()
    {
        if (Goal != null)
        {
            transform.position = Goal.transform.position;
        }
    }
}
