/*
 * Displays update progress: a progress bar, the name of the file being updated and a rotating
 * status message, plus a terms popup. Handle_Regist adds two command handlers on the
 * EventCommunicator and a PropertyChanged subscription on ObserverManager. Handle_Dispose removes
 * the same three. Property changes are matched by name to StaticID values and copied into the bar
 * or the file label.
 */
using System.Collections;
using System.Collections.Generic;
using OwlLibForUnity.EventUtil;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MiveVel.Observer;

public class UpdateProgress_UI : UI_Component_Base
{
    #region 필드
    public Text Label_UpdatedFileName = null;   //업데이트 되는 파일의 이름 출력.
    public Text Label_UpdateCount = null;       //업데이트 되는 카운트 출력.
    public Text Label_UpdateStateInfo = null;   //업데이트 정보 출력.

    public Custom_ProgressBar Progress_UpdateState = null;    //업데이트 상태표시

    /// <summary>
    /// Empty command type that only signals the status messages to start.
    /// </summary>
    public class UI_Update_Text : EventCommandObject<UI_Update_Text> { }

    #endregion

    #region 유니티 함수

    public override void Handle_Regist(EventCommunicator communicator)
    {
        //iOS인 경우.
        if (DB.Is_iOS_Review)
        {
            // When the flag is set, the progress bar stays hidden for the whole update.
            Progress_UpdateState.gameObject.SetActive(false); 
        }

        // The status label stays hidden until a UI_Update_Text command arrives.
        Label_UpdateStateInfo.gameObject.SetActive(false);
        communicator.Regist<UI_Update_Text>(Handle);
        communicator.Regist<UI_Update_Policies>(Handle);
        ObserverManager.instance.PropertyChanged += Recive_Notify;
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<UI_Update_Text>(Handle);
        communicator.UnRegist<UI_Update_Policies>(Handle);
        ObserverManager.instance.PropertyChanged -= Recive_Notify;

        Debug.Log("UI_Update : Dispose");
    }

    private void Handle(UI_Update_Text command)
    {
        Label_UpdateStateInfo.gameObject.SetActive(true);
        StartCoroutine(co_Text());
    }
    #endregion


    private void Handle(UI_Update_Policies command)
    {
        // The popup's button runs the command's action with its version string and then destroys
        // the popup.
        GameObject policies =  Const.Prefabs.Terms.InstantiateFromResources<GameObject>();
        policies.GetComponentInChildren<StringPrint_Component>().Reset_text(command.text_inner);
        policies.GetComponentInChildren<Button>().onClick.AddListener(()=>
        {
            command.action.Invoke(command.version);
			DestroyObject (policies);
		});

        Debug.Log(string.Format("EventType : {0}, EventHash : {1}", command.EventType, command.EventTypeHash));
    }

    #region Private함수
    //표시 문자열 코루틴.
    private IEnumerator co_Text()
    {
        // Shows each string for 3 s and wraps by modulo, e.g. with 4 strings the order is 0, 1, 2,
        // 3, 0. The list needs at least one entry, because the first read comes before the wrap.
        // The loop runs until the object stops it.
        int index = 0;
        string str = null;
        while (true)
        {
            Debug.Log(index);
            str = StringIncluded.UpdateStrings[index];
            Label_UpdateStateInfo.text = str;
            yield return new WaitForSeconds(3f);

            ++index;
            index %= StringIncluded.UpdateStrings.Count;
        }
    }

    //프로퍼티 상태 변화 수신.
    private void Recive_Notify(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Enum.Parse throws when PropertyName is not a StaticID name. Only UPDATE_STATE_VALUE and
        // UPDATE_FILENAME change the display.
        switch ((StaticID)System.Enum.Parse(typeof(StaticID), e.PropertyName))
        {
            case StaticID.UPDATE_STATE:
                break;

            case StaticID.UPDATE_STATE_VALUE:
                Progress_UpdateState.Set_Percent(ObserverManager.instance.Get_Property_Value(StaticID.UPDATE_STATE_VALUE));
                break;

            case StaticID.UPDATE_COUNT:
                break;

            case StaticID.UPDATE_FILENAME:
                Label_UpdatedFileName.text = ObserverManager.instance.Get_Property_Value(StaticID.UPDATE_FILENAME);
                break;

            default:
                break;
        }
    }
    #endregion

    public override void OnClick_Close()
    {
    }
}

public class UI_Update_Policies : EventCommandObject<UI_Update_Policies>
{
	/// <summary>
	/// Called with version when the terms popup's button is clicked.
	/// </summary>
	public System.Action<string> action;
	public string version;
	public string text_inner;

	public UI_Update_Policies(string _version , string _text_inner , System.Action<string> _action)
	{
		action = _action;
		version = _version;
        text_inner = _text_inner;
	}
}
