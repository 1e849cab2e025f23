/*
 * Help detail popup whose content comes from Help_UI. About 0.1 s after registration it sends
 * Get_HelpData, and the callback builds one text row per returned item, sizing each row from its
 * text. The window is shown one frame after the rows are built. The canvas setup matches Help_UI:
 * camera space, main camera, UI_2 layer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Help_popup_UI : UI_Component_PopUp
{
    public ScrollRect Scroll;
    public Text Title;

    public Transform Item_Parent;
    public Transform Item_origin;

    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        var canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        // Invoked by name, and despite its name the target only sends the data request.
        Invoke("Invoke_RectResize", 0.1f);
    }

    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator) { }

    void Invoke_RectResize()
    {
        Help_UI.Get_HelpData command = new Help_UI.Get_HelpData(HandleAction);
        ExecuteCommand_UI(command);
    }

    private void HandleAction(System.Collections.Generic.List<DB.Help_Item> data)
    {
        foreach (var item in data)
        {
            Debug.Log(item.item);
            var clone = Item_origin.transform.Instantiate_To(Item_Parent);
            // The title is overwritten per item, so the last item's title is the one shown.
            Title.text = item.title;
            var obj_text = clone.Find("Text").GetComponent<Text>();
            obj_text.text = item.item;
            obj_text.Reset_Height();
            var tmp_text_rect = obj_text.GetComponent<RectTransform>();
            var clone_rect = clone.GetComponent<RectTransform>();
            // After Reset_Height fits the text, 100 is added and the row takes the same height,
            // e.g. a text height of 240 gives 340 for both.
            tmp_text_rect.sizeDelta = new Vector2(tmp_text_rect.sizeDelta.x, tmp_text_rect.sizeDelta.y + 100);
            clone_rect.sizeDelta = new Vector2(clone_rect.sizeDelta.x, tmp_text_rect.sizeDelta.y);
        }
        // Hides Image_Line1 on the second child of Item_Parent, which needs at least two children
        // there.
        Item_Parent.GetChild(1).Find("Image_Line1").gameObject.SetActive(false);
        Item_origin.gameObject.SetActive(false);
        StartCoroutine(co_Show());
    }

    IEnumerator co_Show()
    {
        // Showing waits one frame after the rows are created.
        yield return null;
        Show_Window();
    }
}
