/*
 * A Unity animator state behaviour that overrides nothing, so it adds no behaviour.
 */
using UnityEngine;

public class AnimState_PuzzleFX_RePosition : StateMachineBehaviour
{
}
