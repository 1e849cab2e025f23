/*
 * Builds the swipeable album from the illustrations the user has unlocked and tells the info panel
 * which one is centred. Handle_Regist starts a coroutine that sizes the page template and
 * subscribes to centre changes, then on successive frames fills the pages, initialises the
 * scroller (jumping to the stored representative illustration) and reports the starting page.
 * Pages are matched to info rows by sibling index, so info_list order must follow the order of the
 * children under Item_Parent. currentIndex drives the arrow buttons and the Buttons animator
 * state, and ShowExtras flips browsing into a detail mode and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class IllustAlbum_Scroll_UI : UI_Component_Base
{
    public Transform Item_Parent;
    public Transform Item_Child;
    public RectTransform Scroll_View_Rect;
    public GameObject Scroll_View;
    public Scroll_SwipePage Scroll_list;
    public Animator Buttons;

    /// <summary>
    /// One info row per enabled illustration; row i describes child i of Item_Parent.
    /// </summary>
    private List<Dictionary<string, string>> info_list;
    private int currentIndex;

    public IllustAlbum_Scroll_UI()
    {

    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<ShowExtras>(Handle);
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<ShowExtras>(Handle);

        StartCoroutine(Wait_NextFrame());
    }

    public override void OnClick_Close()
    {

    }

    private IEnumerator Wait_NextFrame()
    {
        Debug.Log("IllustAlbum_Scroll_UI.Initialize()" + Scroll_View_Rect.rect.size);
        // Every page is created from Item_Child, so each page matches the visible viewport size.
        Item_Child.GetComponent<RectTransform>().sizeDelta = Scroll_View_Rect.rect.size;
        Scroll_list.AddObserver_CenterItem(Listen_Center_item);

        // Each stage runs one frame after the previous one; Listen_Center_item returns early until
        // Initialize has built info_list.
        yield return null;
        Initialize();

        yield return null;
        Scroll_Init();

        yield return null;
        // Reports whichever page is at currentIndex after Scroll_Init has run.
        Listen_Center_item(Item_Parent.GetChild(currentIndex));
    }

    private void Initialize()
    {
        info_list = new List<Dictionary<string, string>>();
        // Checks ids 1 through LimitMaxId - 1; id 0 and LimitMaxId itself are not considered.
        for (int i = 1; i < UserInfo.User_Illusts.LimitMaxId; i++)
        {
            if (UserInfo.User_Illusts.IsEnable(i))
            {
                info_list.Add(DB.Get_Illust_Info(i));
            }
        }

        Transform child;
        int count = 0;
        foreach (var info in info_list)
        {
            // Existing children are reused before new ones are cloned from Item_Child; with 3
            // children and 5 rows, 3 are reused and 2 are created.
            if (count < Item_Parent.childCount)
            {
                child = Item_Parent.GetChild(count);
                if (!child.gameObject.activeSelf)
                {
                    child.gameObject.SetActive(true);
                }
            }
            else
            {
                child = Item_Child.Instantiate_To<Transform>(Item_Parent);
            }

            // Naming the page by uid lets Scroll_Init find it with Item_Parent.Find and matches
            // the key saved as the representative illustration.
            child.name = info["uid"];
            child.gameObject.SetActive(true);

            ImageDownloader td = child.GetComponentInChildren<ImageDownloader>();
            if (td == null) { td = child.gameObject.AddComponent<ImageDownloader>();  }
            // The downloader calls back into this page's IllustAlbum_Item.Set_Texture when the
            // file finishes.
            td.Load_Image_FileSize(child.GetComponent<IllustAlbum_Item>().Set_Texture, info["file_path"]);
            count++;
        }
        // Leftover pages from an earlier, longer list are hidden; with 5 children and 3 rows,
        // children 3 and 4 are deactivated.
        if(count < Item_Parent.childCount)
        {
            for (; count < Item_Parent.childCount; count++)
            {
                Item_Parent.GetChild(count).gameObject.SetActive(false);
            }
        }
    }

    private void Scroll_Init()
    {
        Scroll_list.Initialize();

        var target_key = DataBox.LoadLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription());
        if (!string.IsNullOrEmpty(target_key))
        {
            // Jumps without animation to the page whose name equals the stored uid.
            Scroll_list.Reset_Page(Item_Parent.Find(target_key).GetSiblingIndex(), false);
        }
    }

    public void Listen_Center_item(Transform center_item)
    {
        if (info_list == null) return;

        // The sibling index picks the info row, which holds only while the children and info_list
        // share the same order.
        var command = new IllustAlbum_Info_UI.Reset_Info_Illust(info_list[center_item.GetSiblingIndex()]["painting_name"], info_list[center_item.GetSiblingIndex()]["painter_name"], center_item.GetComponentInChildren<IllustAlbum_Item>());
        ExecuteCommand_UI(command);
        int num = center_item.GetSiblingIndex();
        currentIndex = num;

        Reset_Buttons();
    }

    /// <summary>
    /// On the first page only "right" fires, on the last only "left", otherwise "both"; a single
    /// page gives "right". Before info_list exists the child count stands in for the length.
    /// </summary>
    private void Reset_Buttons()
    {
        if (currentIndex == 0)
        {
            Buttons.SetTrigger("right");
        }
        else if (currentIndex == (info_list != null ? info_list.Count : Item_Parent.childCount) - 1)
        {
            Buttons.SetTrigger("left");
        }
        else
        {
            Buttons.SetTrigger("both");
        }
    }

    public void OnClick_Left()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Scroll_list.Reset_Page(currentIndex - 1, false);
    }

    public void OnClick_Right()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Scroll_list.Reset_Page(currentIndex + 1, false);
    }

    /// <summary>
    /// Each element is flipped from its current state, so a second ShowExtras restores the view.
    /// Every child, hidden ones included, must have Image_Right and Image_Left.
    /// </summary>
    private void Handle(ShowExtras obj)
    {
        Buttons.gameObject.SetActive(!Buttons.gameObject.activeSelf);
        Scroll_list.GetComponent<ScrollRect>().enabled = !Scroll_list.GetComponent<ScrollRect>().enabled;
        foreach(Transform item in Item_Parent)
        {
            item.Find("Image_Right").gameObject.SetActive(!item.Find("Image_Right").gameObject.activeSelf);
            item.Find("Image_Left").gameObject.SetActive(!item.Find("Image_Left").gameObject.activeSelf);
        }
        Reset_Buttons();
    }

    /// <summary>
    /// Carries no data; its type alone selects the handler.
    /// </summary>
    public class ShowExtras : EventCommandObject<ShowExtras>
    {

    }
}
