/*
 * Loops two cubes back and forth forever by an offset of (-2, 2, 0) over one second, through
 * DOMove and through DOTween.To.
 */
using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
	public Transform cubeA, cubeB;

	void Start()
	{
		// Recycling off, safe mode on, errors-only logging.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

		// Old-school
		cubeA.DOMove(new Vector3(-2f, 2f, 0f), 1)
             .SetLoops(-1, LoopType.Yoyo)
             .SetRelative();

		// With lambda
		DOTween.To(() => cubeB.position,
				   x => cubeB.position = x,
				   new Vector3(-2f, 2f, 0f),
				   1)
               .SetLoops(-1, LoopType.Yoyo)
               .SetRelative();
	}
}
