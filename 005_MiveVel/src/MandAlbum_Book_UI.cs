/*
 * Grid of collectible figures grouped by character, which fades in and out opposite the info view.
 * On registration, Initialize builds one group for each Character_List row that has at least one
 * SD_Character entry, cloning the group's first child for each entry. Show fades the viewport and
 * sets an animating flag. OnClick_Item refuses clicks while that flag is set. An accepted click
 * hands the ids to the info view and hides this grid.
 */
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;
using UnityEngine;
using UnityEngine.UI;

public class MandAlbum_Book_UI : UI_Component_Base
{
    public MandAlbum_Info_UI Info;
    public FadeInOut Viewport;

    public Transform Content;
    public Transform Group;

    /// <summary>
    /// True from the start of a fade until its completion callback. While true, item clicks return
    /// false.
    /// </summary>
    private bool animating;

    public MandAlbum_Book_UI()
    {
        
    }
	
    public override void Handle_Dispose(EventCommunicator communicator)
    {
        
    }
	
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Initialize();
    }

    /// <summary>
    /// Puts the canvas in camera space on the main camera and the UI_2 sorting layer.
    /// </summary>
    void Awake()
    {
        var canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }
    }

    public override void OnClick_Close()
    {
    }

    public bool OnClick_Item(int charId, int sdId)
    {
        if (animating)
        {
            return false;
        }

        Info.Category(charId, sdId);
        Show(false);
        return true;
    }

    public void Show(bool active)
    {
        if (active)
        {
            // If the grid is already active, nothing happens, so the flag is never set without a
            // fade that will clear it.
            if (gameObject.activeSelf) return;

            gameObject.SetActive(true);
            animating = true;
            Viewport.Init_Set_and_Play(0f, Const.Default_Animation_Time, 0f, 0f, 0f, 1f, () =>
            {
                animating = false;
                return;
            });
        }
        else
        {
            if (!gameObject.activeSelf) return;

            animating = true;
            Viewport.Current_and_Play(0f, Const.Default_Animation_Time, 0f, 0f, 0f, () =>
            {
                animating = false;
                // Deactivation waits for the fade-out to complete so the fade stays visible.
                gameObject.SetActive(false);
                return;
            });
        }
    }

    void Initialize()
    {
        var chractorRow = DBManager.Instance.GET_data("select * from Character_List");
        while (chractorRow.Step())
        {
            var exist = DBManager.Instance.GET_data(string.Format("select count(uid) count from SD_Character where character_uid = {0}", chractorRow.GetInteger("uid")));
            if (exist.Step())
            {
                // Characters whose figure count is zero get no group. If the count query returns
                // no row, the group is still built.
                if (exist.GetInteger("count") == 0)
                {
                    exist.Release();
                    continue;
                }
                exist.Release();
            }

            var charaG = Group.Instantiate_To<Transform>(Content);
            charaG.gameObject.SetActive(true);
            var charactorId = chractorRow.GetInteger("uid");
            var row = DBManager.Instance.GET_data(string.Format("select * from SD_Character where character_uid = {0}", charactorId));
            while (row.Step())
            {
                var id = row.GetInteger("uid");
                // Each item is cloned from the new group's first child, which acts as the
                // template, and is added to the same group.
                var item = charaG.GetChild(0).Instantiate_To<Transform>(charaG);
                item.gameObject.SetActive(true);
                item.GetComponent<MandAlbum_Book_Item>().SetId(id);
            }
            row.Release();
        }
        chractorRow.Release();
    }
}
