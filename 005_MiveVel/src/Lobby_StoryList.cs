/*
 * Builds the lobby's list of story shortcut buttons. Registration sends two commands, and each
 * hands a StoryLink list to List_Reset. For every link, List_Reset clones Item_Child under
 * Item_Parent, sizes the clone to its text and wires its click by link type. Each call appends to
 * the items already there, and then shifts Item_Parent up by the total height of its active
 * children.
 */
using DG.Tweening;
using OwlLibForUnity.EventUtil;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class Lobby_StoryList : UI_Component_Base
{
    public Transform Item_Parent;
    public Transform Item_Child;
    public Transform Item_Last;
    /// <summary>
    /// Toggled by the arrow button through its "toggle" trigger.
    /// </summary>
    public Animator Anim_StoryArrow;

    #region [1P] Implementation

    public override void Handle_Regist(EventCommunicator communicator)
    {
        ExecuteCommand_CL(new LobbyManager_CL.Get_PuzzleStageMissionInfo(List_Reset));
        ExecuteCommand_CL(new LobbyManager_CL.Get_Unlockable_StoryList(List_Reset));
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    #endregion

    public void OnClick_Arrow()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Anim_StoryArrow.SetTrigger("toggle");
    }

    private void List_Reset(List<StoryLink> list)
    {
        // An empty list leaves both the items and Item_Parent's position unchanged.
        if (list.Count == 0)
            return;

        foreach(var link in list)
        {
            var item = SmallFeature_Extensions.Instantiate_To(Item_Child, Item_Parent);
            item.gameObject.SetActive(true);

            var text = item.Find("Text").GetComponent<Text>();
            text.text = link.Name;
            text.Reset_Height();

            // Width is fixed at 300. Height is the text's height plus 10, so a 40-high text gives
            // a 50-high item.
            item.GetComponent<RectTransform>().sizeDelta = new Vector2(300, text.GetComponent<RectTransform>().sizeDelta.y + 10); 

            switch(link.T)
            {
                case StoryLink.Type.STORY_MAIN:
                    // C# foreach gives each iteration its own link variable, so every button's
                    // lambda uses its own entry.
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        Library_Panel_UI.Type = Story_Item_UI.Item_Type.Main;
                        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Library);
                    });
                    break;

                case StoryLink.Type.STORY_SUB:
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Stores the sub-story category id in PlayerPrefs before the library scene
                        // loads.
                        var key = "sub_story_selected_category";
                        PlayerPrefs.SetInt(key, link.Id);

                        Library_Panel_UI.Type = Story_Item_UI.Item_Type.Sub;                        
                        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Library);
                    });
                    break;

                case StoryLink.Type.STORY_CHAR:
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        Library_Panel_UI.Type = Story_Item_UI.Item_Type.Character;
                        // Finds the character whose reward_sub_chapter_id equals link.Id and
                        // stores the uid from its first row.
                        string query = $"select * from Character_List where reward_sub_chapter_id='{link.Id}'";
                        var rs = DBManager.Instance.GET_data(query);
                        rs.Step();
                        var key = "charater_story_selected_category";
                        PlayerPrefs.SetInt(key, rs.GetInteger("uid"));
                        rs.Release();
                        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Library);
                    });
                    break;

                case StoryLink.Type.MISSION:
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // When the puzzle level is not valid, shows DB text 17 and does not open
                        // ReadyPuzzle.
                        if (UserInfo.IsValid_PuzzleLevel() == false)
                        {
                            UI_Global.UI_MessageBox_NoTitle message_box = new UI_Global.UI_MessageBox_NoTitle(DB.Get_DBText(17));
                            ExecuteCommand_UI(message_box);
                            return;
                        }

                        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.ReadyPuzzle);
                    });
                    break;
            }
        }

        // Sums the heights of every active child, including items added by an earlier call. For
        // example, items of 50, 60 and 40 put Item_Parent at y = 150. Inactive children are
        // skipped.
        float height = 0;
        foreach(Transform t in Item_Parent)
        {
            if(t.gameObject.activeSelf)
            {
                height += t.GetComponent<RectTransform>().sizeDelta.y;
            }
        }

        Item_Parent.localPosition = new Vector2(0, height);
    }

    public override void OnClick_Close()
    {
    }

    /// <summary>
    /// Id is read only for STORY_SUB, where it is the category, and STORY_CHAR, where it is the
    /// reward sub-chapter. A NONE link gets a button with no listener.
    /// </summary>
    public class StoryLink
    {
        public enum Type { NONE, STORY_MAIN, STORY_SUB, STORY_CHAR, MISSION};

        public int Id;
        public string Name;
        public Type T;
    }
}
