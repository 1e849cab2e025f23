/*
 * Turns a horizontal ScrollRect into pages: each child of its content is one page, as wide as the
 * view, and a page's number is its sibling index. The page in the middle of the view is the centre
 * item, and the observer hears of it whenever a move ends. A swipe turns one page; Reset_Page
 * goes to a page, at once or gliding there.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scroll_SwipePage : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public float Move_Speed = 10f;
    public float Swipe_Length = 50f;

    private ScrollRect Scroll;
    private Action<Transform> Action_CenterItem;
    private int Current_Page;
    private float Target_X;
    private bool IsMoving;

    public void AddObserver_CenterItem(Action<Transform> action)
    {
        Action_CenterItem = action;
    }

    public void Initialize()
    {
        Scroll = GetComponent<ScrollRect>();
        Reset_Page(Current_Page, true);
    }

    public void Reset_Page(int index, bool immediately)
    {
        if (Scroll == null) Scroll = GetComponent<ScrollRect>();

        Current_Page = Mathf.Clamp(index, 0, Mathf.Max(0, Page_Count() - 1));
        Target_X = -Current_Page * Page_Width();
        IsMoving = true;
        if (immediately) Move_To(Target_X);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        IsMoving = false;
    }

    // A swipe longer than Swipe_Length turns one page (left: the next one), a shorter one goes back.
    public void OnEndDrag(PointerEventData eventData)
    {
        float swipe = eventData.position.x - eventData.pressPosition.x;
        int page = Current_Page;
        if (Mathf.Abs(swipe) > Swipe_Length) page += swipe < 0f ? 1 : -1;
        Reset_Page(page, false);
    }

    void Update()
    {
        if (!IsMoving) return;
        Move_To(Mathf.Lerp(Scroll.content.anchoredPosition.x, Target_X, Mathf.Clamp(Time.deltaTime * Move_Speed, 0f, 1f)));
    }

    void Move_To(float x)
    {
        if (Mathf.Abs(x - Target_X) < 1f) x = Target_X;
        Scroll.velocity = Vector2.zero;
        Scroll.content.anchoredPosition = new Vector2(x, Scroll.content.anchoredPosition.y);

        if (x != Target_X) return;
        IsMoving = false;
        if (Action_CenterItem != null && Page_Count() > 0)
        {
            Action_CenterItem(Scroll.content.GetChild(Current_Page));
        }
    }

    int Page_Count()
    {
        int count = 0;
        foreach (Transform child in Scroll.content)
        {
            if (child.gameObject.activeSelf) count++;
        }
        return count;
    }

    float Page_Width()
    {
        return GetComponent<RectTransform>().rect.width;
    }
}
