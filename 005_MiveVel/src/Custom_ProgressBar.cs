/*
 * Fills a bar horizontally inside its parent's inner box. Start takes the first child Image as the
 * bar, or creates one. It insets the bar by Slide_border and sizes it as a square of the smaller
 * inner side. Set_Percent then sets the bar's width as a fraction of the inner width, while the
 * height stays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class Custom_ProgressBar : MonoBehaviour
{
    public Image Slide_bar;
    public float Slide_border;

    private float Complete_width;
    private float Complete_height;
    private Vector2 Bar_Scale;

    void Start()
    {
        Slide_bar = transform.childCount > 0 ? transform.GetChild(0).GetComponent<Image>() : null;
        if (Slide_bar == null)
        {
            GameObject go = new GameObject("Slide_bar");
            Slide_bar = go.AddComponent<Image>();
            go.transform.SetParent(this.transform);
        }
        Slide_bar.rectTransform.anchoredPosition = new Vector2(Slide_border, 0.0f);
        // Example: a 200x40 parent with a border of 5 gives an inner box of 190x30, and the bar
        // starts at 30x30.
        Complete_width = GetComponent<Image>().rectTransform.sizeDelta.x - (Slide_border * 2.0f);
        Complete_height = GetComponent<Image>().rectTransform.sizeDelta.y - (Slide_border * 2.0f);
        float temp = Complete_height <= Complete_width ? Complete_height : Complete_width;
        Bar_Scale = new Vector2(temp, temp);
        Slide_bar.rectTransform.sizeDelta = Bar_Scale;
    }

    public void Set_Percent(string val)
    {
        Set_Percent(Convert.ToSingle(val));
    }

    /// <summary>
    /// use from 0.00f to 1.00f
    /// </summary>
    /// <param name="val"></param>
    public void Set_Percent(float val)
    {
        if (val > 1.0f || val < 0.0f)
        {
            // Out-of-range values are clamped: 1.5 becomes 1 and -0.2 becomes 0.
            val = val < 0.0f ? 0.0f : 1.0f;
        }
        val = Complete_width * val;
        Bar_Scale.x = val;
        Slide_bar.rectTransform.sizeDelta = Bar_Scale;
    }

    public float Get_Percent()
    {
        // Reads the width back: an inner width of 190 and a bar 95 wide give 0.5. Complete_width
        // is zero until Start runs.
        return Slide_bar.rectTransform.sizeDelta.x / Complete_width;
    }
}
