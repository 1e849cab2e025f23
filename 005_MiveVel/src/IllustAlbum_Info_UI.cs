/*
 * Shows details for the album illustration currently centred by the scroller.
 * IllustAlbum_Scroll_UI sends a Reset_Info_Illust command over the UI communicator, and Handle
 * fills the name labels, remembers the item and recounts unlocked against total illustrations from
 * the Illust_List table. The representative illustration is kept in local prefs under the
 * REP_ILLUST key as the item's GameObject name, and the "off" button shows only when that key
 * matches the current item. Sharing slides the top and bottom panels apart, fades the items, waits
 * one second through Invoke, then slides back and hides the blocker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using OwlLibForUnity.EventUtil;

public class IllustAlbum_Info_UI : UI_Component_Base
{
    /// <summary>
    /// Passed with the bottom array to SmallFeature_Extensions.iPhone_X_Display when handlers are
    /// registered.
    /// </summary>
    public RectTransform[] iPhone_M_RepositionTransforms_top = default;
    public RectTransform[] iPhone_M_RepositionTransforms_bottom = default;
    public Custom_BitmapNumber CurrentCount;
    public Custom_BitmapNumber TotalCount;

    public Text Label_PaintingName;
    public Text Label_PainterName;
    public Button Button_RepIllust;
    public Button Button_RepIllust_off;

    public RectTransform ShareView_Top;
    public RectTransform ShareView_Bottom;
    public GameObject ShareView_Blocker;

    /// <summary>
    /// The top panel moves to (0, 200) and the bottom panel, through the multiplication by -1, to
    /// (0, -200); Share_Complete returns both to zero.
    /// </summary>
    private Vector2 ShareView_MoveDistance = new Vector2(0, 200);

    /// <summary>
    /// Set only by Handle, so it stays null until the first Reset_Info_Illust arrives; sharing and
    /// the representative buttons dereference it.
    /// </summary>
    public IllustAlbum_Item current_item;

    public IllustAlbum_Info_UI()
    {
    }

    /// <summary>
    /// Raised by IllustAlbum_Scroll_UI.Listen_Center_item each time a page becomes centred; the
    /// names come from that page's illustration info row.
    /// </summary>
    public class Reset_Info_Illust : EventCommandObject<Reset_Info_Illust>
    {
        public string patingName;
        public string painterName;
        public IllustAlbum_Item illust_control;

        public Reset_Info_Illust(string _patingName, string _painterName, IllustAlbum_Item _illust_control)
        {
            this.patingName = _patingName;
            this.painterName = _painterName;
            this.illust_control = _illust_control;
        }
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Reset_Info_Illust>(Handle);
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        SmallFeature_Extensions.iPhone_X_Display(iPhone_M_RepositionTransforms_top, iPhone_M_RepositionTransforms_bottom);

        communicator.Regist<Reset_Info_Illust>(Handle);

        Button_RepIllust.onClick.AddListener(OnClick_ChangeRepIllust);

        
        ShareView_Blocker.SetActive(false);
        // Adds this screen to the DataBox popup stack with OnClose as its callback; OnClick_Close
        // passes the same true flag to PopUp_Close.
        DataBox.PopUp_Add(true, OnClose);
    }

    /// <summary>
    /// Close callback for the popup entry: plays the click and loads Scene_Mand instead of closing
    /// in place.
    /// </summary>
    public void OnClose()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Mand);
    }

    public override void OnClick_Close()
    {
        DataBox.PopUp_Close(true);

    }

    private void Handle(Reset_Info_Illust command)
    {
        Debug.Log("IllustAlbum_Info_UI.Reset_Info_Illust() : " + command.patingName);
        Label_PaintingName.text = command.patingName;
        // string.Format puts the painter name into the {0} slot of DB text 172.
        Label_PainterName.text = string.Format(DB.Get_DBText(172), command.painterName);
        this.current_item = command.illust_control;
        // Must run after current_item is assigned, because it compares current_item.name with the
        // stored key.
        Reset_RepIllust_State();

        // Every row adds to Total, and rows whose uid is enabled for the user also add to Current;
        // 30 rows with 12 unlocked show 12 and 30. The table is scanned again on each page change.
        int Total = 0;
        int Current = 0;
        SQLiteQuery query = DBManager.Instance.GET_data(string.Format("select * from Illust_List"));
        while (query.Step())
        {
            Total++;
            if (UserInfo.User_Illusts.IsEnable(query.GetInteger("uid")))
            {
                Current++;
            }
        }
        query.Release();

        TotalCount.Set_Number(Total);
        CurrentCount.Set_Number(Current);
    }


    public void OnClick_IllustShare()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        // Only the top tween's completion starts the one-second wait; the bottom tween runs
        // alongside it for the same duration.
        ShareView_Top.DOAnchorPos(ShareView_MoveDistance, Const.Default_Animation_Time, false).OnComplete(On_IllustShare_Studio);
        ShareView_Bottom.DOAnchorPos(ShareView_MoveDistance * -1, Const.Default_Animation_Time, false);
        // IllustAlbum_Item passes this call on to every later sibling, so all following pages fade
        // as well.
        current_item.ShareView_On();

        // The blocker stays active until Off_IllustShar_Studio runs at the end of the return
        // tween.
        ShareView_Blocker.SetActive(true);
    }

    private void On_IllustShare_Studio()
    {
        // Invoke looks the method up by its name string, so renaming Share_Complete makes this
        // call fail at runtime without a compile error.
        Invoke("Share_Complete", 1f);
    }

    public void Share_Complete()
    {
        ShareView_Top.DOAnchorPos(Vector2.zero, Const.Default_Animation_Time, false).OnComplete(Off_IllustShar_Studio);
        ShareView_Bottom.DOAnchorPos(Vector2.zero, Const.Default_Animation_Time, false);

        current_item.ShareView_Off();
    }

    private void Off_IllustShar_Studio()
    {
        ShareView_Blocker.SetActive(false);
    }

    public void OnClick_ChangeRepIllust()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        // The item's name is the illustration uid set by IllustAlbum_Scroll_UI, and Scroll_Init
        // finds the child by this value to open the album on that page.
        DataBox.SaveLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription(), current_item.name);
        var command = new UI_Global.UI_MessageBox_Toast(DB.Get_DBText(199));
        ExecuteCommand_UI(command);
        // Reads the key just saved, so the off button appears for this item.
        Reset_RepIllust_State();
    }

    public void OnClick_ClearRepIllust()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        DataBox.DeleteLocal_Prefs(Const.User_Key.REP_ILLUST.GetDescription());
        // Hidden directly because the key was just deleted; no prefs read is needed.
        Button_RepIllust_off.gameObject.SetActive(false);

        var command = new UI_Global.UI_MessageBox_Toast(DB.Get_DBText(215));
        ExecuteCommand_UI(command);
    }

    private void Reset_RepIllust_State()
    {
        string target_key = DataBox.LoadLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription());
        Debug.Log(target_key);
        Button_RepIllust_off.gameObject.SetActive(current_item.name.Equals(target_key));
    }

    /// <summary>
    /// ShowExtras makes the scroller toggle its arrow buttons, swiping and side images, while the
    /// "toggle" trigger animates this panel.
    /// </summary>
    public void OnClick_TiggleInfo()
    {
        var command = new IllustAlbum_Scroll_UI.ShowExtras();
        ExecuteCommand_UI(command);
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        GetComponent<Animator>().SetTrigger("toggle");
    }
}
