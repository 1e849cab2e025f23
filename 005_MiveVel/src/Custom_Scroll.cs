/*
 * Lays out the existing children of a ScrollRect's content in a grid and sizes both the content
 * and the visible rect. Set_Scroll counts the children and places them CountPerLine per column
 * when horizontal, or per row when vertical. Item size and spacing come from the inspector fields.
 * Content is only used to check that at least one child exists. ExecuteInEditMode lets the layout
 * run in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class Custom_Scroll : MonoBehaviour
{
    public ScrollRect _ScrollRect;
    /// <summary>
    /// true means Scoll Horizontal. false means Scroll Vertical
    /// </summary>
    public bool IsHorizontal;

    /// <summary>
    /// Count Per line of contents. 
    /// CountPerLine = Vertical.LenghtCount or Horizontal.LengthCount
    /// </summary>
    public int CountPerLine;

    /// <summary>
    /// Count number of View Columns. 
    /// CountCol = Vertical.PerLine or Horizontal.PerLine
    /// </summary>
    public int CountViewColRow;

    public int ContentsCount;

    /// <summary>
    /// Please to drag and drop content(origin size.)
    /// </summary>
    public GameObject Content;

    public float Content_lengthX;
    public float Content_lengthY;
    public float SpaceX;
    public float SpaceY;

    public float InnerSpaceX;
    public float InnerSpaceY;

    public void Set_Scroll()
    {
        _ScrollRect = GetComponent<ScrollRect>();
        if (Content == null)
        {
            // With no template assigned, the first child is used, and with no children nothing is
            // laid out.
            Content = _ScrollRect.content.transform.childCount > 0 ? _ScrollRect.content.transform.GetChild(0).gameObject : null;
            if (Content == null)
            {
                return;
            }
        }
        ContentsCount = _ScrollRect.content.transform.childCount;

        // Clamped to at least 1 so the divisions and modulos below never use zero.
        CountPerLine = (int)Mathf.Max(1, CountPerLine);
        float start_x = 0.0f;
        float start_y = 0.0f;

        Vector2 scrollSize = new Vector2();
        if (IsHorizontal)
        {
            // Ceiling division before the float multiply: 7 items at 3 per line gives (7 + 2) / 3
            // = 3 columns.
            scrollSize.x = (ContentsCount + CountPerLine - 1) / CountPerLine * (Content_lengthX + SpaceX) + InnerSpaceX * 2.0f - (SpaceX);
            scrollSize.y = CountPerLine * (Content_lengthY + SpaceY) + InnerSpaceY * 2.0f;

            start_x = (scrollSize.x - Content_lengthX) * 0.5f - SpaceX;
            start_y = (Content_lengthY + SpaceY) * (CountPerLine - 1) * 0.5f;

            _ScrollRect.content.sizeDelta = scrollSize;
            // The visible width is CountViewColRow columns of item plus spacing.
            _ScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2((Content_lengthX + SpaceX) * CountViewColRow, scrollSize.y);
            for (int idx = 0; idx < ContentsCount; idx++)
            {
                // idx / CountPerLine picks the column and idx % CountPerLine the row, counted
                // downward from start_y; with 3 per line, idx 4 is column 1, row 1.
                _ScrollRect.content.GetChild(idx).GetComponent<RectTransform>().anchoredPosition
                    = new Vector2(idx / CountPerLine * (Content_lengthX + SpaceX) - start_x, -(Content_lengthY + SpaceY) * (idx % CountPerLine) + start_y);
            }
        }
        else
        {
            scrollSize.x = CountPerLine * (Content_lengthX + SpaceX) + InnerSpaceX * 2.0f;
            // The same ceiling division gives the row count.
            scrollSize.y = (ContentsCount + CountPerLine - 1) / CountPerLine * (Content_lengthY + SpaceY) + InnerSpaceY * 2.0f - (SpaceY);

            start_x = (Content_lengthX + SpaceX) * (CountPerLine - 1) * 0.5f;
            start_y = scrollSize.y * 0.5f- Content_lengthY +InnerSpaceX;

            _ScrollRect.content.sizeDelta = scrollSize;
            _ScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(scrollSize.x, (Content_lengthY + SpaceY) * CountViewColRow);
            for (int idx = 0; idx < ContentsCount; idx++)
            {
                // The column term is negated, so later items in a row sit further left, and each
                // row adds one item height plus spacing to y.
                _ScrollRect.content.GetChild(idx).GetComponent<RectTransform>().anchoredPosition
                    = new Vector2(-(Content_lengthX + SpaceX) * (idx % CountPerLine) + start_x, idx / CountPerLine * (Content_lengthY + SpaceY) - start_y);
            }
        }
    }
}
