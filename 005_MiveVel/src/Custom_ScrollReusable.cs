/*
 * Recycles a fixed pool of (CountViewLine + 1) * CountPerLine items under the viewport as the list
 * scrolls. Set_Scroll builds or trims that pool, sizes the content and the view, and places the
 * items in a grid. Init_Scroll then works out the limit and reset distances and sends each item,
 * via SendMessage, this manager and its starting index. While the ScrollRect moves, Update
 * forwards its velocity to every item's Moving_Content, and each item moves itself. Drag start and
 * end put the content offset back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Custom_ScrollReusable : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public ScrollRect _ScrollRect;
    public float Reset_Position;
    public int revise_index;
    public int MAX_COUNT;
    public float Limit_Position;

    public bool IsInfinite;

    /// <summary>
    /// true means Scoll Horizontal. false means Scroll Vertical
    /// </summary>
    public bool IsHorizontal;

    /// <summary>
    /// Count Per Line of contents. 
    /// CountPerLine = Vertical.LenghtCount or Horizontal.LengthCount
    /// </summary>
    public int CountPerLine;

    /// <summary>
    /// Count number of View Lines. 
    /// CountLine = Vertical.PerLine or Horizontal.PerLine
    /// </summary>
    public int CountViewLine;

    public int ContentsCount;

    /// <summary>
    /// Please to drag and drop content(origin size.)
    /// </summary>
    public GameObject prefab;

    public RectTransform[] Contents;
    public Vector2[] Content_Center_Position;
    public bool Direction;

    public float Content_lengthX;
    public float Content_lengthY;
    public float SpaceX;
    public float SpaceY;

    public bool IsLimit_Right;
    public bool IsLimit_Left= true;

    public void Set_Scroll()
    {
        if (_ScrollRect == null)
        {
            _ScrollRect = GetComponent<ScrollRect>();
            if (_ScrollRect == null)
            {
                return;
            }
        }
        // One spare line beyond the visible ones: 4 view lines at 3 per line gives 15 items.
        MAX_COUNT = (CountViewLine + 1) * CountPerLine;
        Debug.Log("MAX_COUNT : " + MAX_COUNT);
        // Viewport child 0 is not a pool item, so the items begin at child index 1. The four
        // branches cover four cases: an empty pool, where every item is created; a pool of the
        // right size, which is adopted; too few items, which are kept and topped up; and too many,
        // where the first MAX_COUNT entries of Contents are kept and the rest destroyed.
        if (_ScrollRect.viewport.childCount <= 1)
        {
            Contents = new RectTransform[MAX_COUNT];
            for (int idx = 0; idx < MAX_COUNT; idx++)
            {
                GameObject go = Instantiate(prefab);
                go.transform.SetParent(_ScrollRect.viewport.transform);
                go.transform.localScale = Vector3.one;
                Contents[idx] = go.GetComponent<RectTransform>();
            }
        }
        else if (MAX_COUNT == _ScrollRect.viewport.childCount - 1)
        {
            if (Contents.Length < 1)
            {
                Contents = new RectTransform[MAX_COUNT];
            }
            for (int idx = 0; idx < MAX_COUNT; idx++)
            {
                Contents[idx] = _ScrollRect.viewport.GetChild(idx + 1).GetComponent<RectTransform>();
            }
        }
        else if (MAX_COUNT > _ScrollRect.viewport.childCount - 1)
        {
            Contents = new RectTransform[MAX_COUNT];
            for (int idx = 0; idx < MAX_COUNT; idx++)
            {
                if (idx < _ScrollRect.viewport.childCount - 1)
                {
                    Contents[idx] = _ScrollRect.viewport.GetChild(idx + 1).GetComponent<RectTransform>();
                }
                else
                {
                    GameObject go = Instantiate(prefab);
                    go.transform.SetParent(_ScrollRect.viewport.transform);
                    go.transform.localScale = Vector3.one;
                    Contents[idx] = go.GetComponent<RectTransform>();
                }
            }
        }
        else
        {
            // This branch trims the previously stored Contents array rather than the viewport
            // children. DestroyImmediate removes the extras at once.
            RectTransform[] temp_Content = Contents;
            Contents = new RectTransform[MAX_COUNT];
            for (int idx = 0; idx < temp_Content.Length; idx++)
            {
                if (idx < MAX_COUNT)
                {
                    this.Contents[idx] = temp_Content[idx];
                }
                else
                {
                    DestroyImmediate(temp_Content[idx].gameObject);
                }
            }
        }
        Debug.Log("Contents : " + Contents.Length);

        // The item size is taken from the prefab and overwrites any inspector values.
        Content_lengthX = prefab.GetComponent<RectTransform>().sizeDelta.x;
        Content_lengthY = prefab.GetComponent<RectTransform>().sizeDelta.y;

        if (IsHorizontal)
        {
            // The scrolling extent is twice the pool's length. The cross size has spacing on both
            // sides of each item, so 3 items of 100 with a spacing of 10 give 3 * 100 + 4 * 10 =
            // 340.
            _ScrollRect.content.sizeDelta = new Vector2((Content_lengthX + SpaceX) * MAX_COUNT * 2, (Content_lengthY * CountPerLine + SpaceY * (CountPerLine + 1)));
            _ScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2((Content_lengthX + SpaceX) * CountViewLine, (Content_lengthY * CountPerLine + SpaceY * (CountPerLine + 1)));

            _ScrollRect.horizontal = true;
            _ScrollRect.vertical = false;
        }
        else
        {
            _ScrollRect.content.sizeDelta = new Vector2((Content_lengthX * CountPerLine + SpaceX * (CountPerLine + 1)), (Content_lengthY + SpaceY) * MAX_COUNT * 2);
            _ScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2((Content_lengthX * CountPerLine + SpaceX * (CountPerLine + 1)), (Content_lengthY + SpaceY) * CountViewLine);

            _ScrollRect.horizontal = false;
            _ScrollRect.vertical = true;
        }

        for (int idx = 0; idx < MAX_COUNT; idx++)
        {
            if (IsHorizontal)
            {
                Contents[idx].anchorMax = new Vector2(0.5f, 0.0f);
				Contents[idx].anchorMin = new Vector2(0.5f, 0.0f);
                Contents[idx].pivot = new Vector2(0.5f, 1.0f);
                // idx / CountPerLine picks the column, shifted so the view lines are centred: with
                // 4 view lines and 110 per step, column 0 sits at -165. The row term (CountPerLine
                // - idx % CountPerLine) places row 0 highest.
                Contents[idx].anchoredPosition = new Vector2((Content_lengthX + SpaceX) * Mathf.FloorToInt(idx / CountPerLine) - ((Content_lengthX + SpaceX) * (CountViewLine - 1) * 0.5f), (CountPerLine - idx % CountPerLine) * (Content_lengthY + SpaceY));
            }
            else
            {
                // Same grid with the axes swapped; anchors and pivot are left as the prefab has
                // them.
                Contents[idx].anchoredPosition = new Vector2((CountPerLine - idx % CountPerLine) * (Content_lengthX + SpaceX), (Content_lengthY + SpaceY) * Mathf.FloorToInt(idx / CountPerLine) - ((Content_lengthY + SpaceY) * (CountViewLine - 1) * 0.5f));
            }
        }
        _ScrollRect.content.anchoredPosition = Vector2.zero;
    }

    public void Init_Scroll()
    {
        if (IsHorizontal)
        {
            // Example: 110 per step with 4 view lines gives a limit of 110 * 5 * 0.5 = 275, and a
            // 15-item pool at 3 per line gives a reset of 110 * 5 = 550.
            Limit_Position = (Content_lengthX + SpaceX) * (CountViewLine + 1) * 0.5f;
            Reset_Position = (Content_lengthX + SpaceX) * (MAX_COUNT / CountPerLine);
        }
        else
        {
            Limit_Position = (Content_lengthY + SpaceY) * (CountViewLine + 1) * 0.5f;
            Reset_Position = (Content_lengthY + SpaceY) * (MAX_COUNT / CountPerLine);
        }
        Debug.Log("Limit_Position : " + Limit_Position);
        Debug.Log("Reset_Position : " + Reset_Position);
        Debug.Log("Contents count : " + Contents.Length);
        if (Contents.Length < 1)
        {
            // Fallback when Set_Scroll has not filled the array: the pool is read from viewport
            // children 1 to MAX_COUNT.
            Contents = new RectTransform[MAX_COUNT];
            for (int idx = 0; idx < MAX_COUNT; idx++)
            {
                Contents[idx] = _ScrollRect.viewport.GetChild(idx + 1).GetComponent<RectTransform>();
            }
        }

        Content_Center_Position = new Vector2[MAX_COUNT];
        for (int idx = 0; idx < MAX_COUNT; idx++)
        {
            // SendMessage calls the matching method on any component of the item; each item gets
            // its pool index as its first data index.
            Contents[idx].SendMessage("Set_Manager", this);
            Contents[idx].SendMessage("Set_Data", idx);
            Content_Center_Position[idx] = Contents[idx].anchoredPosition;
        }
        // Counts the entries beyond the first screen: 20 entries with 4 lines of 3 visible gives
        // 8.
        revise_index = ContentsCount - (CountViewLine * CountPerLine);

        Debug.Log("MAX_COUNT : " + MAX_COUNT);
    }

    void Update()
    {
        // When every entry fits on one screen, there is nothing to recycle.
        if (ContentsCount <= CountPerLine * CountViewLine)
        {
            return;
        }
        if (Mathf.Abs(this._ScrollRect.velocity.sqrMagnitude) > 0.0f)
        {
            // Any positive x or y velocity counts as the first direction, which IsLimit_Left can
            // block.
            if (this._ScrollRect.velocity.x > 0.0f || this._ScrollRect.velocity.y > 0.0f)
            {
                Debug.Log("Velocity.x > 0");
                if (this.IsInfinite == false)
                {
                    if (IsLimit_Left == true)
                    {
                        Debug.Log("IsLimit_Left : true");
                        return;
                    }
                }
                // Moving one way clears the limit flag on the opposite side.
                this.IsLimit_Right = false;
            }
            else
            {
                Debug.Log("Velocity.x < 0");
                if (this.IsInfinite == false)
                {
                    if (IsLimit_Right == true)
                    {
                        Debug.Log("IsLimit_Right : true");
                        return;
                    }
                }
                this.IsLimit_Left = false;
            }
            Contents_LimitCheck();
        }
    }

    private void Contents_LimitCheck()
    {
        for (int idx = 0; idx < MAX_COUNT; idx++)
        {
            // Every pool item gets this frame's velocity and repositions itself.
            Contents[idx].SendMessage("Moving_Content", this._ScrollRect.velocity);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        this._ScrollRect.content.anchoredPosition = Vector2.zero;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this._ScrollRect.content.anchoredPosition = Vector2.zero;
    }

    private void Start()
    {
        Debug.Log("Custom_ScrollReusable. Start() !!!!!");

        // Infinite lists keep the inspector flag values. Otherwise the list starts at the left
        // limit, which blocks positive-velocity scrolling until the flag is cleared.
        if (IsInfinite)
        {
            return;
        }

        this.IsLimit_Left = true;
        this.IsLimit_Right = false;
    }
}
