using UnityEngine;
using DG.Tweening;

/// <summary>
/// 게임 전반에 사용되는 글로벌 딜레이 값을 정의해 놓는다.
/// </summary>
public class GlobalDelay
{
	public static float BeforeCrush = 0.35f;
}
