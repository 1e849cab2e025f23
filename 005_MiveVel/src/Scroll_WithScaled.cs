/*
 * Sits beside Scroll_SwipePage and sizes the pages by their distance from the middle of the view:
 * the centre page at full size and colour, the others smaller and darker. Reset_Color takes anew
 * the colours that a caller gave the pages since (e.g. a character newly unlocked).
 */
using UnityEngine;
using UnityEngine.UI;

public class Scroll_WithScaled : MonoBehaviour
{
    public float Side_Scale = 0.8f;
    public float Side_Bright = 0.5f;

    private ScrollRect Scroll;
    private Graphic[] Graphics;
    private Color[] Base_Colors;
    private Color[] Shown_Colors;

    public void Initialize()
    {
        Scroll = GetComponent<ScrollRect>();
        Reset_Color();
    }

    public void Reset_Color()
    {
        if (Scroll == null) Scroll = GetComponent<ScrollRect>();

        int count = Scroll.content.childCount;
        Graphic[] graphics = new Graphic[count];
        Color[] base_colors = new Color[count];
        for (int i = 0; i < count; i++)
        {
            graphics[i] = Scroll.content.GetChild(i).GetComponentInChildren<Graphic>();
            if (graphics[i] == null) continue;

            // a colour this class put on the page is no new colour of the page
            bool shown_by_me = Graphics != null && i < Graphics.Length && Graphics[i] == graphics[i] && graphics[i].color.Equals(Shown_Colors[i]);
            base_colors[i] = shown_by_me ? Base_Colors[i] : graphics[i].color;
        }
        Graphics = graphics;
        Base_Colors = base_colors;
        Shown_Colors = (Color[])base_colors.Clone();
    }

    void LateUpdate()
    {
        if (Graphics == null) return;

        float width = GetComponent<RectTransform>().rect.width;
        float center = width > 0f ? -Scroll.content.anchoredPosition.x / width : 0f;
        for (int i = 0; i < Graphics.Length && i < Scroll.content.childCount; i++)
        {
            float distance = Mathf.Clamp(Mathf.Abs(i - center), 0f, 1f);
            float scale = Mathf.Lerp(1f, Side_Scale, distance);
            Scroll.content.GetChild(i).localScale = new Vector3(scale, scale, 1f);
            if (Graphics[i] == null) continue;

            Color c = Base_Colors[i];
            Shown_Colors[i] = Color.Lerp(c, new Color(c.r * Side_Bright, c.g * Side_Bright, c.b * Side_Bright, c.a), distance);
            Graphics[i].color = Shown_Colors[i];
        }
    }
}
