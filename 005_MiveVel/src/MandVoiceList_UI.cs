/*
 * Slide-in voice list for the centred character. Initialize_List stores the character id, reuses
 * or clones a row for each script from DB, and fills in lock state, new mark, title and an
 * unlocked/total count. Clicking a row of an enabled character plays its voice, shows the script
 * and asks MandScroll_UI to animate. A coroutine then waits for the voice to start and end before
 * hiding the script and sending StopAnimation. Opening and closing tween the panel between two
 * anchor positions, and the blocking button becomes clickable only after the open tween ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using OwlLibForUnity.EventUtil;

public class MandVoiceList_UI : UI_Component_Base
{
    #region Command_Handle

    public class Initialize_List : EventCommandObject<Initialize_List>
    {
        public string mand_id;

        public Initialize_List(string _mand_id)
        {
            mand_id = _mand_id;
        }
    }

    public class Mode_CutinView : EventCommandObject<Mode_CutinView>
    {
        public bool IsOn;
        public Mode_CutinView(bool _IsOn)
        {
            IsOn = _IsOn;
        }
    }

    public class VoiceAvailable : EventCommandObject<VoiceAvailable>
    {
        public bool available;

        public VoiceAvailable(bool available)
        {
            this.available = available;
        }
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Initialize_List>(Handle);
        communicator.UnRegist<Mode_CutinView>(Handle);
        communicator.UnRegist<VoiceAvailable>(Handle);
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        // Registration resets to a closed list with the blocker hidden and not interactable, and
        // asks the client manager about voice use, whose answer lands in ImReady.
        IsListOn = false;
        Button_PanelBlock.SetActive(false);
        Button_PanelBlock.GetComponent<Button>().interactable = false;

        ExecuteCommand_CL(new MandManager_CL.IsUsing_VoiceList(VoicesReady));

        communicator.Regist<Initialize_List>(Handle);
        communicator.Regist<Mode_CutinView>(Handle);
        communicator.Regist<VoiceAvailable>(Handle);
    }

    public void VoicesReady(bool IsSuccess)
    {
        ImReady = IsSuccess;
    }

    public void OnClick_VoiceList_Show()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // The same button toggles, so a click while open runs the close path.
        if (IsListOn)
        {
            OnClick_Close();
            return;
        }

        IsListOn = true;

        Button_PanelBlock.SetActive(true);
        Button_VoiceList.GetComponent<Animator>().SetTrigger("Open");

        // After the 0.5 s tween, Showed enables the blocker and the list button.
        Panel_VoiceList.DOAnchorPos(Active_Position, 0.5f)
                       .OnComplete(Showed);
    }

    void Showed()
    {
        Button_PanelBlock.GetComponent<Button>().interactable = true;
        Button_VoiceList.interactable = true;
    }

    /// <summary>
    /// Closing also hides the script, stops the voice and sends StopAnimation for Current_mand_id,
    /// which must parse as an int, whether or not a voice was playing.
    /// </summary>
    public override void OnClick_Close()
    {
        IsListOn = false;

        Button_VoiceList.GetComponent<Animator>().SetTrigger("Close");

        Button_PanelBlock.GetComponent<Button>().interactable = false;
        Panel_VoiceList.DOAnchorPos(Default_Position, 0.5f)
                        .OnComplete(Closed);

        Panel_Script.SetActive(false);
        SoundManager.instance.Stop_Voice();

        // 음성 목록이 닫히면 입술 애니메이션 정지.
        MandScroll_UI.StopAnimation com = new MandScroll_UI.StopAnimation(int.Parse(Current_mand_id));
        ExecuteCommand_UI(com);
    }

    void Closed()
    {
        // After the close tween the scroll returns to the top (normalized y of 1) and the blocker
        // is hidden.
        Scroll_Voice.normalizedPosition = Vector2.up;
        Button_PanelBlock.SetActive(false);
    }
    #endregion

    #region Private Variables

    public GameObject Panel_Script;
    public GameObject Panel_Root;
    public ScrollRect Scroll_Voice;
    public RectTransform Panel_VoiceList;
    public Vector2 Default_Position;
    public Vector2 Active_Position;

    public Transform Item_Parent;
    public Transform Item_Child;

    public GameObject Button_PanelBlock;
    public Button Button_VoiceList;

    public Text Label_MandInfomation;
    public Text Label_MandInfomationBord;

    public Text Label_Count;
    public Text Label_CountBord;

    bool IsListOn;
    public string Current_mand_id;
    bool ImReady;

    #endregion

    #region Public Methods

    void Handle(Initialize_List command)
    {
        Debug.Log("MandVoiceList_UI.Initialize_List : " + command.mand_id);

        // The id is stored before Initailize_List, which reads it.
        Current_mand_id = command.mand_id;
        Initailize_List();

        // Single quotes are doubled and a null id becomes empty before it is placed in the query.
        var query = DBManager.Instance.GET_data(string.Format("select * from character_list where uid='{0}'",
            (Current_mand_id ?? string.Empty).Replace("'", "''")));
        query.Step();

        Label_MandInfomation.text = query.GetString("information_voice");
        Label_MandInfomationBord.text = query.GetString("information_voice");

        query.Release();
    }

    void Initailize_List()
    {
        // i indexes rows, j counts all scripts and k counts unlocked ones. i and j rise together,
        // but i keeps going afterwards while hiding rows.
        int i = 0, j = 0, k = 0;
        foreach (var item in DB.Get_Character_Scripts(Current_mand_id, false))
        {
            Transform item_child;

            // 가지고 있는 아이템의 숫자보다 큰지 확인.
            if (i < Item_Parent.childCount)
            {
                item_child = Item_Parent.GetChild(i);
                if (!item_child.gameObject.activeSelf) item_child.gameObject.SetActive(true);
            }
            else
            {
                item_child = Item_Child.Instantiate_To<Transform>(Item_Parent);
            }

            // 음성 목록에 사용할 정보를 세팅한다.
            item_child.name = item.Key.ToString();
            // Locking depends on the voice uid being owned. The SimpleData flag instead holds
            // whether the character is enabled, and OnClick_Voice checks it.
            bool isLocked = !UserInfo.User_Voices.Contains(item.Value.uid);
            item_child.GetComponent<SimpleData>().Bool = UserInfo.User_Characters.IsEnable(int.Parse(Current_mand_id));
            item_child.Find("Locked").gameObject.SetActive(isLocked);

            // New 마크를 표시한다.
            GameObject newMark = item_child.Find("New").gameObject;
            List<string> new_voices = UserInfo.Get_New_Voice();
            // The new-voice list is fetched for each row and matched by the uid as a string.
            newMark.SetActive(new_voices.Contains(item.Value.uid.ToString()));

            item_child.GetComponent<Button>().interactable = !isLocked;

            if(isLocked)
            {
                item_child.GetComponentInChildren<Text>().text = string.Empty;
            }
            else
            {
                // Only the first line of the title is shown, and locked rows get empty text and a
                // non-interactable button.
                item_child.GetComponentInChildren<Text>().text = item.Value.title.Split('\n')[0];
            }

            if(!isLocked)
            {
                k++;
            }
            i++; j++;
        }

        // Rows from a longer earlier list are hidden, not destroyed, and later reused, e.g. 12
        // rows and 8 scripts hide rows 8 to 11.
        if (i < Item_Parent.childCount)
        {
            for (; i < Item_Parent.childCount; i++)
            {
                Item_Parent.GetChild(i).gameObject.SetActive(false);
            }
        }

        // With 5 of 8 scripts unlocked both labels read "5 / 8".
        Label_Count.text = string.Format("{0} / {1}", k, j);
        Label_CountBord.text = string.Format("{0} / {1}", k, j);
    }

    public void OnClick_Voice(GameObject item)
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Debug.Log("MandVoiceList_UI.OnClick_Voice : " + item.name);

        // new voice disable
        UserInfo.Remove_New_Voice(item.name);
        item.transform.Find("New").gameObject.SetActive(false);

        // When the character is not enabled, the Off overlay flashes for one second and nothing
        // plays, but the new mark is already cleared.
        if (!item.GetComponent<SimpleData>().Bool)
        {
            StartCoroutine(OffOff(item.transform.Find("Off").gameObject));
            return;
        }

        // get asset name from database using voice-id.
        string name = DB.Get_Character_voiceasset_name(item.name);
        SoundManager.instance.Voice_Play(name);

        Panel_Script.SetActive(true);
        Panel_Script.transform.Find("Text_Script").GetComponent<Text>().text = DB.GetCharacterScript(item.name);

        // Every row's On marker is cleared before the clicked one is lit.
        foreach (Transform item_child in Item_Parent)
        {
            item_child.Find("On").gameObject.SetActive(false);
        }
        StartCoroutine(ScriptOnComplete(item.transform.Find("On").gameObject));

        // start animation
        MandScroll_UI.Animation command = new MandScroll_UI.Animation(int.Parse(Current_mand_id), int.Parse(item.name));
        ExecuteCommand_UI(command);
    }

    IEnumerator OffOff(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(1f);
        off.SetActive(false);
    }

    IEnumerator ScriptOnComplete(GameObject on)
    {
        on.SetActive(true);

        // wait for voice file playing.

        while (!SoundManager.instance.IsVoicePlaying())
        {
            yield return null;
        }

        // The first loop covers the gap before playback starts, and this one waits for it to end.
        // If playback never starts, the coroutine keeps waiting.
        while (SoundManager.instance.IsVoicePlaying())
        {
            yield return null;
        }

        Panel_Script.SetActive(false);
        on.SetActive(false);

        // stop animation
        MandScroll_UI.StopAnimation com = new MandScroll_UI.StopAnimation(int.Parse(Current_mand_id));
        ExecuteCommand_UI(com);
    }

    void Handle(Mode_CutinView command)
    {
        // Cutin mode on hides the whole panel root, and off shows it again.
        Panel_Root.SetActive(!command.IsOn);
    }

    void Handle(VoiceAvailable command)
    {
    }

    #endregion
}
