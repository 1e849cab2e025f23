/*
 * Runs the staff credits popup. Show reads every staff_roll row and clones the image template for
 * rows with data_type 1, loading the sprite named by the row's value from the StaffRoll asset
 * bundle, or the text template for any other row. It then hides both templates and opens the
 * window. A spacer as tall as the viewport is moved to the end of the list, and ScrollStart waits
 * a frame for layout, slides the content up by its full height at about Range_SpeedPerSec units
 * per second, waits two seconds and closes. Handle_Dispose unloads the asset bundle the sprites
 * came from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using static Const;

using OwlLibForUnity;
using OwlLibForUnity.EventUtil;

public class StaffRoll_UI : UI_Component_PopUp
{
    public Image                     Panel_Background;
    public Transform                 parent_items;
    public Text                      origin_Text;
    public Image                     origin_Image;
    public RectTransform             roll_complete;
    public float                     Range_ContentsY;
    public float                     Range_ScrollViewHeight;
    /// <summary>
    /// Treated as units per second: the scroll lasts floor(content height / this value) seconds.
    /// </summary>
    public float                     Range_SpeedPerSec = 30f;

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        AssetBundle_Manager.instance.UnLoadAssetBundle_OfName(true, AssetBundles.StaffRoll.GetDescription());
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Show();
    }

    private void Show()
    {
        SQLiteQuery query = DBManager.Instance.GET_data("select * from staff_roll");

        while (query.Step())
        {
            string value = query.GetString("value");

            if (query.GetInteger("data_type") == 1)
            {
                var image = Instantiate(origin_Image, Vector3.zero, Quaternion.identity);
                // Each clone is appended under parent_items in the order the query returns rows,
                // and that is the on-screen order.
                image.transform.SetParent(parent_items);
                // Scale is reset after reparenting because SetParent keeps world scale by default,
                // which would alter the local scale under a scaled canvas.
                image.transform.localScale = Vector3.one;

                image.sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(AssetBundles.StaffRoll, value);
                image.SetNativeSize();
            }
            else
            {
                var text = Instantiate(origin_Text, Vector3.zero, Quaternion.identity);
                text.transform.SetParent(parent_items);
                text.transform.localScale = Vector3.one;

                text.text = value;
                text.Reset_Height();
            }
        }
        query.Release();

        // The templates are hidden only after cloning, so the clones start active while the
        // templates stay out of view.
        origin_Text.gameObject.SetActive(false);
        origin_Image.gameObject.SetActive(false);

        Show_Window();

        Panel_Background.DOColor(new Color(0f, 0f, 0f, 1f), Const.Default_Animation_Time);

        Range_ScrollViewHeight = Panel_root.GetComponent<RectTransform>().rect.height;

        // The spacer, placed last and given the viewport's height, lets the final credit scroll
        // fully past the top before the roll ends.
        roll_complete.transform.SetAsLastSibling();
        roll_complete.sizeDelta = new Vector2(100, Range_ScrollViewHeight);
        // Asks the fitter to size parent_items now; ScrollStart still waits one frame before
        // reading the height.
        parent_items.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        StartCoroutine(ScrollStart());
    }

    private IEnumerator ScrollStart()
    {
        yield return null;

        Range_ContentsY = parent_items.GetComponent<RectTransform>().rect.height;
        // This is the duration in seconds, floored: 1500 units at 30 per second gives 50. Content
        // under 30 units floors to 0, which makes the step below infinite, so the loop ends after
        // one frame at the target.
        float speed = Mathf.FloorToInt(Range_ContentsY / Range_SpeedPerSec);

        RectTransform contents_rect = parent_items.GetComponent<RectTransform>();
        float lerp_value = 0f;

        Vector2 Origin_pos = contents_rect.anchoredPosition;
        // The target y is the content height, so the whole list including the spacer moves up past
        // its start; x is forced to 0.
        Vector2 Target_pos = new Vector2(0, Range_ContentsY);

        Debug.Log("Range_ContentsY : " + Range_ContentsY);
        Debug.Log("Range_ScrollViewHeight : " + Range_ScrollViewHeight);
        Debug.Log(parent_items.GetComponent<RectTransform>().anchoredPosition.y);

        while (lerp_value < 1f)
        {
            // Each frame adds the share of the duration that this frame took.
            lerp_value += Time.deltaTime / speed;
            contents_rect.anchoredPosition = Vector2.Lerp(Origin_pos, Target_pos, lerp_value);
            yield return null;
        }

        contents_rect.anchoredPosition = Target_pos;

        yield return new WaitForSeconds(2);

        Debug.Log(parent_items.GetComponent<RectTransform>().anchoredPosition.y);

        // Closes automatically two seconds after the roll finishes.
        OnClick_Close();
    }
}
