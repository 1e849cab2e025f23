/*
 * Every frame, eases the bar's width toward the x distance from the first item to the last item
 * before the first inactive one, or to the final item if all are active, keeping the bar's height.
 */
using UnityEngine;

public class NavigationBar : MonoBehaviour
{
    public RectTransform Bar;
    public Transform Item_Parent;
    Vector2 delta;

    void Start()
    {
        delta = Bar.sizeDelta;
    }

    void Update()
    {
        float x;
        x = Item_Parent.GetChild(0).GetComponent<RectTransform>().anchoredPosition.x;

        float x2 = 0;

        for (int i = 1; i < Item_Parent.childCount; i++)
        {
            if (!Item_Parent.GetChild(i).gameObject.activeSelf)
            {
                x2 = Item_Parent.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x;
                break;
            }
        }

        // An x of 0 counts as "no inactive item found", so an item sitting exactly at x = 0 also
        // falls back to the final child.
        if (x2 == 0)
        {
            x2 = Item_Parent.GetChild(Item_Parent.childCount - 1).GetComponent<RectTransform>().anchoredPosition.x;
        }

        // A lerp factor of deltaTime*3 closes about 5% of the gap per frame at 60 fps.
        delta = new Vector2(Mathf.Lerp(delta.x, x2 - x, Time.deltaTime * 3), Bar.sizeDelta.y);

        Bar.sizeDelta = delta;
    }
}
