/*
 * Horizontal swipe list of one character's figures, controlled by commands from the info view.
 * OnReset_Category reuses or clones item objects for the figure list, hides extras and loads each
 * figure's asset bundle. When the final load callback arrives, sprites are applied, locked figures
 * are dimmed, and the swipe list is initialised a frame later. Each time the swipe list reports a
 * new centre item, its sibling index becomes current_index and that figure's data goes back to the
 * info view. current_list, which all of these read, is set only by OnReset_Category.
 */
using System.Collections;
using System.Collections.Generic;
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;
using UnityEngine;
using UnityEngine.UI;

public class MandAlbum_Scroll_UI : UI_Component_Base
{
    public Transform Item_Parent;
    public Transform Item_Child;
    public RectTransform Scroll_View_Rect;
    public GameObject Scroll_View;
    public Scroll_SwipePage Scroll_list;
    /// <summary>
    /// Sibling index of the centred item, also used as an index into current_list.
    /// </summary>
    int current_index;
    string current_name;
    string current_species;
    private bool initialized;

    /// <summary>
    /// Half-transparent black tint applied to figures the user has not unlocked.
    /// </summary>
    private Color Color_disable = new Color(0, 0, 0, 0.5f);

    public class OnShow : EventCommandObject<OnShow>
    {
        public float Standard_width;

        public OnShow(float _Standard_width)
        {
            Standard_width = _Standard_width;
        }
    }

    public class ShiftScroll : EventCommandObject<ShiftScroll>
    {
        public int Move;

        public ShiftScroll(int move)
        {
            Move = move;
        }
    }

    public class FindScroll : EventCommandObject<FindScroll>
    {
        public int Id;

        public FindScroll(int id)
        {
            Id = id;
        }
    }

    public class MoveScroll : EventCommandObject<MoveScroll>
    {
        public int Index;

        public MoveScroll(int index)
        {
            Index = index;
        }
    }

    public class OnOff : EventCommandObject<OnOff>
    {
        public bool Active;

        public OnOff(bool active)
        {
            Active = active;
        }
    }

    public class OnReset_Category : EventCommandObject<OnReset_Category>
    {
        public string mand_id;

        public OnReset_Category(string _mand_id)
        {
            mand_id = _mand_id;
        }
    }
	
    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<OnShow>(Handle);
        communicator.UnRegist<OnReset_Category>(Handle);
        communicator.UnRegist<ShiftScroll>(Handle);
        communicator.UnRegist<FindScroll>(Handle);
        communicator.UnRegist<MoveScroll>(Handle);
        communicator.UnRegist<OnOff>(Handle);
    }
	
    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<OnShow>(Handle);
        communicator.Regist<OnReset_Category>(Handle);
        communicator.Regist<ShiftScroll>(Handle);
        communicator.Regist<FindScroll>(Handle);
        communicator.Regist<MoveScroll>(Handle);
        communicator.Regist<OnOff>(Handle);
    }

    void Handle(OnShow command)
    {
        // Keeps the view's height and sets its width to the given standard width. The item
        // template gets the same size so each page fills the view.
        Vector2 vec = Scroll_View_Rect.rect.size;
        vec.x = command.Standard_width;
        Scroll_View_Rect.sizeDelta = vec;

        Item_Child.GetComponent<RectTransform>().sizeDelta = vec;

        Scroll_list.AddObserver_CenterItem(Listen_Center_item);

        Debug.Log("MandAlbum_Scroll_UI.OnShow : " + vec);
    }

    void Handle(ShiftScroll command)
    {
        // The shift is relative to current_index. For example, index 2 with Move -1 requests page
        // 1.
        Scroll_list.Reset_Page(current_index + command.Move, false);
    }

    void Handle(FindScroll command)
    {
        // Items are named by figure uid, so the sibling index of the item with the matching name
        // is the page to show. The id must match an item name.
        int index = Item_Parent.Find(command.Id.ToString()).GetSiblingIndex();
        Scroll_list.Reset_Page(index, true);
    }

    void Handle(MoveScroll command)
    {
        Scroll_list.Reset_Page(command.Index, true);
    }

    void Handle(OnOff command)
    {
        Scroll_View.SetActive(command.Active);
    }

    public void OnClick_Mand()
    {
        // 산 마드 일 경우
        string sdId = current_list[current_index]["uid"];

        // Only unlocked figures play a voice, and a voice name of "-" means the figure has none.
        if(!UserInfo.User_SDs.IsEnable(int.Parse(sdId))) return;

        string query = string.Format("select asset_voice_name from SD_Character where uid = {0}", int.Parse(sdId));
        var command = DBManager.Instance.GET_data(query);
        if (command.Step())
        {
            var voice_name = command.GetString("asset_voice_name");

            if (voice_name != "-")
                SoundManager.instance.Voice_Play(voice_name);
        }
        command.Release();
    }

    List<Dictionary<string, string>> current_list;
    public void Listen_Center_item(Transform center_item)
    {
        // The sibling index matches the current_list position because items are filled in list
        // order.
        current_index = center_item.GetSiblingIndex();

        string language = null;

        

        var command = new MandAlbum_Info_UI.Reset_Info_Mand(current_list[current_index]["uid"], current_list[current_index]["sub_name"], current_list[current_index]["info"], current_index);
        ExecuteCommand_UI(command);
    }

    void Handle(OnReset_Category command)
    {
        current_name = DB.Get_Character_name(command.mand_id);
        current_species = DB.Get_Character_species(command.mand_id);

        current_list = DB.Get_SD_List(command.mand_id);
        // Starts at the number of pending bundle loads. Each Reset_Category callback decrements
        // it.
        count_listitem = current_list.Count;

        Transform temp;
        int i = 0;
        // Existing children are reused by position and renamed to the figure uid. New ones are
        // cloned from the template only when the list is longer than the child count.
        foreach (var item in current_list)
        {
            // 1. 리스트 갯수만큼 아이템을 생성 : 일단 있는거 쓰고유, 인스턴시에잇 해서걍 쫍 이상한 코드
            if(i < Item_Parent.childCount)
            {
                temp = Item_Parent.GetChild(i);
                if(!temp.gameObject.activeSelf) temp.gameObject.SetActive(true);
            }
            else
            {
                temp = Item_Child.Instantiate_To<Transform>(Item_Parent);
            }

            temp.name = item["uid"];

            // LoadAssetBundle to SD / Text
            AssetBundle_Manager.instance.LoadAssetBundle_OfName(Reset_Category, true, item["assetbundle_name"]);
            i++;
        }

        // Leftover children from a longer earlier list are hidden rather than destroyed, so later
        // lists can reuse them.
        if (i < Item_Parent.childCount)
        {
            for (; i < Item_Parent.childCount; i++)
            {
                Item_Parent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    // 프리팹 생성 후 어싯번들에서 이미지 끌어와서 레퍼런스 바꿈
    int count_listitem;
    void Reset_Category(bool IsSucess)
    {
        // Only the callback that brings the counter to zero continues, so sprites are read once
        // every load has answered. For example, with three figures the first two callbacks return
        // early and the third applies all three sprites.
        count_listitem--;
        if (count_listitem > 0) return;

        for (int i = 0; i < current_list.Count; i++)
        {
            Item_Parent.GetChild(i).GetChild(0).GetComponent<Image>().sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(current_list[i]["assetbundle_name"], current_list[i]["asset_name"]);
            Item_Parent.GetChild(i).GetChild(0).GetComponent<Image>().SetNativeSize();

            int uid = int.Parse(current_list[i]["uid"]);
            // Ids that are invalid or not enabled are dimmed with Color_disable. All others are
            // reset to white, since reused items may carry an earlier tint.
            if (!UserInfo.User_SDs.IsValidId(uid) || !UserInfo.User_SDs.IsEnable(uid)) 
            {
                Item_Parent.GetChild(i).GetChild(0).GetComponent<Image>().color = Color_disable;
            }
            else
            {
                Item_Parent.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
            }
        }

        // 이미지 로드가 체크보다 느림 이미지 로드 체크 후 리셋
        StartCoroutine(Scroll_Init());
    }

    /// <summary>
    /// Waits one frame so the swipe list initialises after the sprites and native sizes set in this
    /// frame.
    /// </summary>
    IEnumerator Scroll_Init()
    {
        Debug.Log("Scroll_Init");
        yield return null;
        Scroll_list.Initialize();
        initialized = true;
    }

    public override void OnClick_Close()
    {
    }
}
