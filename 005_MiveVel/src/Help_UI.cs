/*
 * Help index popup that builds one button per help title from DB, each named with its title key.
 * Clicking a title parses that key into current_select_key and spawns the help detail popup from
 * resources. That popup asks for its content through Get_HelpData, which this component answers
 * with the items for the stored key, so the key must be set before the request arrives. The canvas
 * is switched to camera space on the main camera and the UI_2 sorting layer.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using System;
using System.Collections.Generic;

public class Help_UI : UI_Component_PopUp
{
    public Transform parent_contents;
    public Transform origin_title;

    public int current_select_key;

    /// <summary>
    /// Carries a callback, and the registered Handle fills it with the help items for
    /// current_select_key.
    /// </summary>
    public class Get_HelpData : EventCommandObject<Get_HelpData>
    {
        public Action<List<DB.Help_Item>> action;
        public Get_HelpData(Action<List<DB.Help_Item>> _action)
        {
            action = _action;
        }
    }


    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<Get_HelpData>(Handle);

        var canvas = GetComponent<Canvas>();
        if(canvas !=null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Show();
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Get_HelpData>(Handle);
    }

    void Show()
    {
        foreach (var item in DB.Get_HelpTitles())
        {
            // Each clone of origin_title is named with its numeric key, which OnClick_HelpItem
            // parses back, and the template is hidden once all clones exist.
            Transform temp = origin_title.transform.Instantiate_To(parent_contents);
            // The lambda captures this iteration's temp, so each button passes its own clone.
            temp.GetComponent<Button>().onClick.AddListener(() => { OnClick_HelpItem(temp); });
            temp.name = item.Key.ToString();
            temp.GetComponentInChildren<Text>().text = item.Value;
        }
        origin_title.gameObject.SetActive(false);
        Show_Window();
    }

    private void Assetbundle_complete(bool IsSuccess)
    {
        // On failure it shows a retry message and closes the popup, and on success it builds the
        // same list as Show.
        if (!IsSuccess)
        {
            DataBox.Message_TryAgain();
            DataBox.PopUp_Close(false);
            return;
        }

        foreach (var item in DB.Get_HelpTitles())
        {
            Transform temp = origin_title.transform.Instantiate_To(parent_contents);
            temp.GetComponent<Button>().onClick.AddListener(() => { OnClick_HelpItem(temp); });
            temp.name = item.Key.ToString();
            temp.GetComponentInChildren<Text>().text = item.Value;
        }
        origin_title.gameObject.SetActive(false);
        Show_Window();
    }

    public void OnClick_HelpItem(Transform select_obj)
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        try
        {
            // A name that is not an integer, or a failed instantiation, ends in the catch and
            // shows the retry message.
            current_select_key = int.Parse(select_obj.name);
            Const.Prefabs.Help_popup.InstantiateFromResources();
        }
        catch
        {
            DataBox.Message_TryAgain();
        }
    }

    public void Handle(Get_HelpData command)
    {
        command.action(DB.Get_HelpDatas(current_select_key));
    }
}
