/*
 * Start-up notice popup that works through a list of notices one at a time. Registration sets up
 * the canvas and requests the list. If nothing is to be shown, the popup removes itself and hands
 * over to the tutorial check; otherwise the image of the first notice is requested. Next sends the
 * don't-show-again choice for the current notice, drops it and loads the following one, and the
 * popup closes once the list is empty. imageLoaded tracks whether the shown sprite's texture still
 * has to be destroyed.
 */
using System.Collections.Generic;

using System.Diagnostics;

using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using OwlLibForUnity.EventUtil;


public class Notice_UI : UI_Component_PopUp
{
    public GameObject content_Text;
    public Image content_Texture;
    public GameObject Group_Toggle;
    public Toggle Toggle_DontShowAgain;
    public GameObject Group_Loading;



    /// <summary>
    /// Controls both whether the don't-show toggle is visible and the flag passed with the list
    /// request.
    /// </summary>
    public bool IsDontShow_Enable = true;

    List<Notice_CL.Notice_Data> List_datas;

    bool imageLoaded;
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Group_Toggle.SetActive(IsDontShow_Enable);
        this.ExecuteCommand_CL(new Notice_CL.Notice_GetList(Initialize_Notice, IsDontShow_Enable));
    }


    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }


    void Initialize_Notice(List<Notice_CL.Notice_Data> result)
    {
        // Both exit paths tear down the same way: tutorial check, popup removal, loading off and
        // self-destruction, and the window is never shown.
        if(DB.Is_iOS_Review)
        {
            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().Check_Tutorial();
            DataBox.Popup_Delete(false);
            LoadSceneManager.Instance.Loading_Off();
            OnDestroyMe();
            return;
        }

        if (result == null || result.Count <= 0)
        {
            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().Check_Tutorial();
            DataBox.Popup_Delete(false);
            LoadSceneManager.Instance.Loading_Off();
            OnDestroyMe();
            return;
        }

        List_datas = result;

        Show_Window();
        Show_Notice();
    }

    public void Show_Notice()
    {
        if (List_datas.Count <= 0)
        {
            DataBox.PopUp_Close(false);
            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().Check_Tutorial();
            return;
        }

        // The loading group stays visible until Get_NoticeSprite receives the image for the head
        // of the list.
        Group_Loading.SetActive(true);
        this.ExecuteCommand_CL(new Notice_CL.Notice_GetImage(Get_NoticeSprite, List_datas[0].file_name));
    }

    void Get_NoticeSprite(Sprite spr)
    {
        // The previous texture is destroyed before it is replaced, but only if a non-null sprite
        // was shown. A null result leaves nothing to free on the next call.
        if (imageLoaded)
            Destroy(content_Texture.mainTexture);

        imageLoaded = spr != null;

        content_Texture.color = Color.white;
        content_Texture.sprite = spr;
        Group_Loading.SetActive(false);
    }

    public override void OnDestroyMe()
    {
        // Frees the last loaded texture before the base teardown runs.
        if (imageLoaded)
            Destroy(content_Texture.mainTexture);

        base.OnDestroyMe();
    }

    public void OnClick_HideToday()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
    }

    public void OnClick_ShowDetail()
    {
        Notice_CL.Notice_Data tmp = List_datas[0];
        UnityEngine.Debug.Log(tmp.link);
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Notice_CL.Notice_Data data = List_datas[0];
        // A notice without a link plays the click sound and does nothing else.
        if (string.IsNullOrEmpty(data.link))
            return;

        Application.OpenURL(List_datas[0].link);
    }

    public void OnClick_NextNotice()
    {
        // The command is built from the head of the list before RemoveAt, because afterwards index
        // 0 is the next notice.
        Notice_CL.Notice_DontShowAgain tmp = new Notice_CL.Notice_DontShowAgain(List_datas[0].no, List_datas[0].key, Toggle_DontShowAgain.isOn);
        this.ExecuteCommand_CL(tmp);

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        List_datas.RemoveAt(0);
        Show_Notice();
    }
}
