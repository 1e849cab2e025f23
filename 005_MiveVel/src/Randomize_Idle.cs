/*
 * Drifts a UI element back and forth. Reset picks a random offset and duration, then builds an
 * endlessly looping DOTween sequence that moves the anchored position out to the offset and back.
 */
using UnityEngine;
using DG.Tweening;

public class Randomize_Idle : MonoBehaviour 
{
    RectTransform target;
    public bool IsVertical = true;
    public bool IsHorizon = true;
    public float Vetical_min = 5;
    public float Vetical_max = 10;
    public float Horizontal_min = 5;
    public float Horizontal_max = 10;
    public float Duration_min = 2.5f;
    public float Duration_max = 5f;

    void Awake()
    {
        target = GetComponent<RectTransform>();
        Reset();
    }

    public void Reset()
    {
        if (target == null)
        {
            Debug.LogError(string.Format("Rotation ({0}) : This Object not contains target(RectTransform).", name));
        }

        // Killing the tweens without completing them stops any earlier drift in place before a new
        // one is built.
        target.DOKill(false);

        float td = Random.Range(Duration_min, Duration_max);
        Vector2 origin = target.anchoredPosition;
        // Each axis gets a magnitude from its range and then a random sign. With a horizontal
        // range of 5 to 10, x lands in -10..-5 or 5..10 and is then added to the current position.
        Vector2 target_pos = new Vector2(Random.Range(Horizontal_min, Horizontal_max), Random.Range(Vetical_min, Vetical_max));

        /* 부호결정 */
        target_pos.x = Random.value > 0.5f ? target_pos.x * -1f : target_pos.x;
        target_pos.y = Random.value > 0.5f ? target_pos.y * -1f : target_pos.y;
        target_pos = origin + target_pos;

        /* RectTransform */
        Sequence seq = DOTween.Sequence();
        seq.Append(target.DOAnchorPos(target_pos, td));
        seq.Append(target.DOAnchorPos(origin, td));
        seq.SetLoops(-1);
    }

    void OnEnable()
    {
        target.DORestart(true);        
    }

}
