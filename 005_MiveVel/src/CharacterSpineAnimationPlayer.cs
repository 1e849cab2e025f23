/*
 * Cycles a SkeletonGraphic through looping animations petito_1 to petito_5. Start plays petito_1,
 * and each later Play call moves to the next one, wrapping from 5 back to 1.
 */
using UnityEngine;

public class CharacterSpineAnimationPlayer : MonoBehaviour
{
    Spine.Unity.SkeletonGraphic spine;

    int index = 0;
    void Start()
    {
        spine = GetComponent<Spine.Unity.SkeletonGraphic>();
        Play();
    }

    public void Play()
    {
        index++;
        if (index == 6)
        {
            index = 1;
        }
        spine.AnimationState.SetAnimation(0, $"petito_{index}", true);
    }
}
