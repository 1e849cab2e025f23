/*
 * Album screen showing one collectible figure's details at a time, driven through event commands.
 * On registration it listens for Reset_Info_Mand and requests the user's figure list. On reply it
 * builds one category button per character, tells the scroll view its width and counts owned
 * figures. Choosing a category, from a button or from the book grid through Category, selects it:
 * the scroll view gets OnOff and OnReset_Category, and the book hides. Choosing the selected
 * category again deselects it and shows the book. The scroll view answers each centred item with
 * Reset_Info_Mand, which fills labels, the unlock condition and the arrow animation.
 */
using System.Collections;
using System.Collections.Generic;
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;
using UnityEngine;
using UnityEngine.UI;

public class MandAlbum_Info_UI : UI_Component_Base
{
    public MandAlbum_Book_UI Book;
    
    public GameObject ShowAndHide;
    public RectTransform[] iPhone_M_RepositionTransforms_top;
    public RectTransform[] iPhone_M_RepositionTransforms_bottom;
    public RectTransform Standard_Width;
    public Custom_BitmapNumber CurrentCount;
    public Custom_BitmapNumber TotalCount;
    public Animator Group_Middle;
    public Text Label_MandName;
    public Text Label_MandNameSub;
    public Text Label_MandSpecies;
    public Text Label_MandInfo;
    public GameObject Image_MandNew;
    public GameObject Label_MandCondition;
    public GameObject Label_MandConditionTitle;
    public Transform Parent_MandCategory;
    public Transform Child_MandCategory;

    private Transform Current_SelectCategory;
    private int Current_MandCount;

    public FadeInOut Panel_MandStudio;
    public GameObject Panel_ShareMode_Blocker;

    /// <summary>
    /// Name of the selected category button. Empty means nothing is selected and the book grid is
    /// shown.
    /// </summary>
    private string current_mand_id = string.Empty;

    public MandAlbum_Info_UI()
    {
        
    }

    /// <summary>
    /// Command carrying one figure's id, sub-name, info text and its position in the current
    /// character's list. The position decides which arrow animation plays.
    /// </summary>
    public class Reset_Info_Mand : EventCommandObject<Reset_Info_Mand>
    {
        public string uid;
        public string data_NameSub;
        public string data_Info;
        public int index;

        public Reset_Info_Mand(string uid, string _data_NameSub, string _data_Info, int index)
        {
            this.uid = uid;
            this.data_NameSub = _data_NameSub;
            this.data_Info = _data_Info;
            this.index = index;
        }
    }
	
    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Reset_Info_Mand>(Handle);
    }
	
    public override void Handle_Regist(EventCommunicator communicator)
    {
        iPhone_M_RepositionTransforms_top.iPhone_X_Display(iPhone_M_RepositionTransforms_bottom);
        communicator.Regist<Reset_Info_Mand>(Handle);

        ExecuteCommand_CL(new Bridge_UserData.GetUserSDList(Initialize_Album));

        Panel_MandStudio.gameObject.SetActive(false);
        Panel_ShareMode_Blocker.SetActive(false);

        DataBox.PopUp_Add(true, OnClose);
    }

    private void Initialize_Album(bool IsSuccess, int result_code)
    {
        // Each character's button gets its off and on icons from the Album atlas and a new-figure
        // badge. It is named after the character id so that Find can locate it later.
        List<string> list_mand = DB.Get_Character_List(true);

        foreach (string mand_id in list_mand)
        {
            Transform temp = Child_MandCategory.Instantiate_To<Transform>(Parent_MandCategory);

            string current_Image = DB.Get_Character_icon_name(mand_id)[0];
            string current_ImageOff = DB.Get_Character_icon_name(mand_id)[1];
            temp.GetChild(0).GetComponent<Image>().sprite = Utils.SpriteAtlas.GetSprite("Album", current_ImageOff);
            temp.GetChild(1).GetComponent<Image>().sprite = Utils.SpriteAtlas.GetSprite("Album", current_Image);
            temp.GetChild(2).gameObject.SetActive(UserInfo.Has_New_Sd(mand_id));
            temp.name = mand_id;
        }

        // The template is hidden after cloning so it never appears as a button itself.
        Child_MandCategory.gameObject.SetActive(false);
    
        MandAlbum_Scroll_UI.OnShow command = new MandAlbum_Scroll_UI.OnShow(Standard_Width.rect.width);
        ExecuteCommand_UI(command);


        // Counts enabled ids from 1 up to, but not including, LimitMaxId. For example, a
        // LimitMaxId of 5 with ids 1 and 3 enabled gives 2.
        int current = 0;
        for (int i = 1; i < UserInfo.User_SDs.LimitMaxId; i++)
        {
            if (UserInfo.User_SDs.IsEnable(i))
            {
                current++;
            }
        }

        TotalCount.Set_Number(DB.Get_All_SD_Count());
        CurrentCount.Set_Number(current);
    }
	
    public void OnClose()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // Closing this popup loads the Mand scene.
        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Mand);

    }
	
    public override void OnClick_Close()
    {
        DataBox.PopUp_Close(true);
    }

    /// <summary>
    /// Entry point from the book grid. It selects the character's button and then centres the
    /// scroll on the given figure.
    /// </summary>
    public void Category(int charId, int sdId)
    {
        var item = Parent_MandCategory.Find(charId.ToString());
        Set(item);
        
        // The coroutine sends FindScroll one frame later, after the category reset that Set has
        // already sent.
        StartCoroutine(FindScroll(sdId));
    }
    
    public void OnClick_Category(Transform item)
    {
        Set(item);
        
        // After a selection, the scroll returns to the first figure. After a deselection
        // current_mand_id is empty, so nothing scrolls.
        if (!string.IsNullOrEmpty(current_mand_id))
        {
            StartCoroutine(MoveScroll(0));
        }
    }

    void Set(Transform item)
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Debug.Log("Album_Info_UI.OnClick_Category() : " + item.name);

        // Choosing the selected category again deselects it: details and scroll hide, its button
        // toggles back, the selection clears and the book grid returns.
        if (current_mand_id.Equals(item.name))
        {
            ShowAndHide.SetActive(false);
                
            var command = new MandAlbum_Scroll_UI.OnOff(false);
            ExecuteCommand_UI(command);

            if (Current_SelectCategory != null)
                Current_SelectCategory.GetComponent<Animator>().SetTrigger("toggle");

            Current_SelectCategory = null;

            current_mand_id = string.Empty;
            Book.Show(true);
        }
        else
        {
            ShowAndHide.SetActive(true);
                
            var command = new MandAlbum_Scroll_UI.OnOff(true);
            ExecuteCommand_UI(command);
                
            // The badge is refreshed from the user's new-figure state.
            item.GetChild(2).gameObject.SetActive(UserInfo.Has_New_Sd(item.name));

            current_mand_id = item.name;
            // current_mand_id must be set before this call, because it is read to fill the labels
            // and to find the button to toggle.
            Reset_MandCategory();
            
            Book.Show(false);
        }
    }

    IEnumerator FindScroll(int sdId)
    {
        yield return null;

        var command = new MandAlbum_Scroll_UI.FindScroll(sdId);
        ExecuteCommand_UI(command);
    }

    IEnumerator MoveScroll(int index)
    {
        yield return null;
        
        var command = new MandAlbum_Scroll_UI.MoveScroll(index);
        ExecuteCommand_UI(command);
    }
    
    void Reset_MandCategory()
    {
        Label_MandName.text = DB.Get_Character_name(current_mand_id);
        Label_MandSpecies.text = DB.Get_Character_species(current_mand_id);

        Current_MandCount = DB.Get_SD_List(current_mand_id).Count;


        Image_MandNew.SetActive(UserInfo.Get_New_Sd().Contains(current_mand_id));


        var command = new MandAlbum_Scroll_UI.OnReset_Category(current_mand_id);
        ExecuteCommand_UI(command);

        Reset_SelectedCategory_Button();
    }

    /// <summary>
    /// Fires "toggle" first on the previously selected button and then on the new one, so each
    /// change of selection toggles both.
    /// </summary>
    void Reset_SelectedCategory_Button()
    {
        if (Current_SelectCategory != null)
            Current_SelectCategory.GetComponent<Animator>().SetTrigger("toggle");
        Current_SelectCategory = Parent_MandCategory.Find(current_mand_id);
        Current_SelectCategory.GetComponent<Animator>().SetTrigger("toggle");
    }

    void Handle(Reset_Info_Mand command)
    {
        Debug.Log("Album_Info_UI.Reset_Info_Mand() : " + command.data_NameSub);

        // uid arrives as a string and must parse as an integer, or int.Parse throws.
        int uid = int.Parse(command.uid);
        var enable = UserInfo.User_SDs.IsEnable(uid);

        // Locked figures show ??? as the sub-name and the unlock condition in place of the info
        // text.
        Label_MandNameSub.text = !enable ? "???" : command.data_NameSub;
        Label_MandInfo.gameObject.SetActive(enable);
        Label_MandCondition.SetActive(!enable);
        Label_MandConditionTitle.SetActive(!enable);
        Label_MandInfo.text = command.data_Info;

        Image_MandNew.SetActive(UserInfo.Get_New_Sd().Contains(command.uid));
        
        // 조건
        SQLiteQuery result = DBManager.Instance.GET_data(string.Format("select * from sd_character where uid = {0}", uid));
        result.Step();
        int stage = result.GetInteger("unlock_stage");
        int chapterId = result.GetInteger("unlock_chapter_id");
        int storyId = result.GetInteger("unlock_story_id");
        int mateId = result.GetInteger("character_uid");
        string current_Animation = null;
        // Chapter ids above 1000 are shown as text entry 222 followed by the id modulo 1000. For
        // example, chapter 1003 with story 2 formats entry 132 with that label plus 3, and with 2.
        if (chapterId > 1000)
        {
            current_Animation = string.Format(DB.Get_DBText(132), $"{DB.Get_DBText(222)} {chapterId % 1000}", storyId);
        }
        else
        {
            current_Animation = string.Format(DB.Get_DBText(132), chapterId, storyId);
        }
        
        // A positive unlock_stage takes precedence: the condition becomes the stage number
        // followed by text entry 10.
        string condition = stage <= 0 ? current_Animation : $"{stage} {DB.Get_DBText(10)}";
        Label_MandCondition.GetComponent<Text>().text = condition;

        result.Release();

        // Arrow animation by position: the first item triggers right, the last triggers left, and
        // any other triggers both. With a single figure, index 0 matches first, so right plays.
        if (command.index == 0)
        {
            Group_Middle.SetTrigger("right");
            Debug.Log("right");
        }
        else if (command.index == Current_MandCount - 1)
        {
            Group_Middle.SetTrigger("left");
            Debug.Log("left");
        }
        else
        {
            Group_Middle.SetTrigger("both");
            Debug.Log("both");
        }



        // The category badge is refreshed before this figure is removed from the new list, so the
        // badge reflects the state before viewing.
        Parent_MandCategory.Find(current_mand_id).GetChild(2).gameObject.SetActive(UserInfo.Has_New_Sd(current_mand_id));

        UserInfo.Remove_New_Sd(command.uid);
    }

    /// <summary>
    /// Share sequence: fade the studio panel in under a blocker, wait one second, fade it out, then
    /// hide both the panel and the blocker.
    /// </summary>
    public void OnClick_MandShare()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Panel_MandStudio.gameObject.SetActive(true);
        Panel_MandStudio.Init_Set_and_Play(0f, Const.Default_Animation_Time, 0f, 0f, 0f, 1f, On_MandShare_Studio);

        Panel_ShareMode_Blocker.SetActive(true);
    }

    private void On_MandShare_Studio()
    {
        // Invoke finds Share_Complete by its name string, so renaming that method silently breaks
        // the sequence.
        Invoke("Share_Complete", 1f);
    }

    public void Share_Complete()
    {
        Panel_MandStudio.Init_Set_and_Play(0f, 0f, 0f, Const.Default_Animation_Time, 1f, 0f, Off_MandShare_Studio);
    }

    void Off_MandShare_Studio()
    {
        Panel_MandStudio.gameObject.SetActive(false);
        Panel_ShareMode_Blocker.SetActive(false);
    }

    public void Onclick_Left()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // Shifts one page left of the currently centred figure. The scroll view resolves the
        // target index.
        var command = new MandAlbum_Scroll_UI.ShiftScroll(-1);
        ExecuteCommand_UI(command);
    }

    public void Onclick_Right()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        var command = new MandAlbum_Scroll_UI.ShiftScroll(1);
        ExecuteCommand_UI(command);
    }
}
