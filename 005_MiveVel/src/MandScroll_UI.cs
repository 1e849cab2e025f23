/*
 * Character carousel. On registration it shows loading, loads the character stand asset bundle,
 * then asks the client manager for the id list and builds one Spine item per id, named by that id.
 * Id 1 and owned, enabled ids are tinted white, while others keep the template colour. After two
 * end-of-frame waits it initialises the scroll and jumps to a stored or representative character.
 * Each time an item is centred, the voice list and info panels are reinitialised with that item's
 * name. Refresh, Animation and StopAnimation commands from other components find items by the same
 * name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using OwlLibForUnity.EventUtil;
using Spine.Unity;

public class MandScroll_UI : UI_Component_Base
{
    #region Command_Handle

    /// <summary>
    /// Refresh re-applies the white tint from the current unlock state and never turns a white item
    /// back.
    /// </summary>
    public class Refresh : EventCommandObject<Refresh> { }

    /// <summary>
    /// Animation plays a voice's animation on one character, and StopAnimation returns it to its
    /// idle animation.
    /// </summary>
    public class Animation : EventCommandObject<Animation>
    {
        public int MandId, VoiceId;
        public Animation(int mandId, int voiceId)
        {
            MandId = mandId;
            VoiceId = voiceId;
        }
    }
    public class StopAnimation : EventCommandObject<StopAnimation>
    {
        public int MandId;
        public StopAnimation(int mandId)
        {
            MandId = mandId;
        }
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Refresh>(Handle);
        communicator.UnRegist<Animation>(Handle);
        communicator.UnRegist<StopAnimation>(Handle);
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<Refresh>(Handle);
        communicator.Regist<Animation>(Handle);
        communicator.Regist<StopAnimation>(Handle);

        Debug.Log("MandScroll_UI Handle_Regist");
        LoadSceneManager.Instance.Loading_On();
        AssetBundle_Manager.instance.LoadAssetBundle_OfName(Loaded_MandBundle, false,
            Const.AssetBundles.Mand_Stand.GetDescription());
    }

    void Handle(Refresh command)
    {
        foreach (Transform item in Item_Parent)
        {
            // Every child of Item_Parent must be named with an integer id, or int.Parse throws.
            int mandId = int.Parse(item.gameObject.name);

            // Id 1 is always shown unlocked and skips the ownership checks.
            if (mandId == 1)
            {
                item.GetComponentInChildren<SkeletonGraphic>().color = Color.white;
                continue;
            }

            if (UserInfo.User_Characters.IsValidId(mandId) == false) continue;
            if (UserInfo.User_Characters.IsEnable(mandId) == false) continue;
            item.GetComponentInChildren<SkeletonGraphic>().color = Color.white;
        }

        Scroll_MandList.Reset_Color();
        MandNavigation.Set_MainMand();
    }

    public override void OnClick_Close() { }

    void Handle(Animation command)
    {
        // Finds the item by id name, then loops the animation column of the character_scripts row
        // for the voice id on track 0.
        var imSkeletonGraphic = Item_Parent.Find(command.MandId.ToString()).GetComponentInChildren<SkeletonGraphic>();
        var sql = string.Format("select * from character_scripts where uid='{0}'", command.VoiceId);

        var query = DBManager.Instance.GET_data(sql);
        query.Step();

        var animation = query.GetString("animation");
        imSkeletonGraphic.AnimationState.SetAnimation(0, animation, true);

        query.Release();
    }

    void Handle(StopAnimation command)
    {
        // idle_animation is read before the query is released, then looped on track 0 of that
        // character's skeleton.
        var query = DBManager.Instance.GET_data(string.Format("select * from character_list where uid='{0}'", command.MandId));
        query.Step();

        var animation = query.GetString("idle_animation");
        query.Release();

        var imSkeletonGraphic = Item_Parent.Find(command.MandId.ToString()).GetComponentInChildren<SkeletonGraphic>();
        imSkeletonGraphic.AnimationState.SetAnimation(0, animation, true);
    }

    #endregion

    #region Private Valiables


    public Scroll_WithScaled Scroll_MandList;
    public MandNavigator_UI MandNavigation;

    public Transform Item_Parent;
    public Transform Item_Child;
    public RectTransform Message_Buy_root;
    public Image Message_Buy_Back;

    #endregion

    #region Public Methods

    void Loaded_MandBundle(bool IsSuccess)
    {
        Debug.Log("MandScroll_UI Loaded_MandBundle");
        // The list request is sent whatever IsSuccess holds.
        ExecuteCommand_CL(new MandManager_CL.Get_MandList(Initailize_MandList));
    }

    void Initailize_MandList(List<int> mandList)
    {
        Debug.Log("MandScroll_UI Initailize_MandList " + mandList.Count.ToString());

        // The navigator receives the list before the empty check, so it also gets an empty list.
        MandNavigation.Initialize_MandNavigator(mandList);

        // With no ids it shows error 19 through the update-scene message, hides loading, and
        // builds nothing.
        if(mandList.Count <= 0)
        {
            DataBox.Message_Error_Goto_UpdateScene(19);
            LoadSceneManager.Instance.Loading_Off();
            return;
        }

        foreach (var mandId in mandList)
        {
            var newItem = Item_Child.Instantiate_To<Transform>(Item_Parent);

            // Each id gets its spine name and idle animation from character_list, then the
            // skeleton asset is loaded by id and spine name and the idle loops on track 0.
            var query = DBManager.Instance.GET_data(string.Format("select * from character_list where uid='{0}'", mandId));
            query.Step();

            var spining = query.GetString("spine");
            var animation = query.GetString("idle_animation");

            query.Release();

            var skeletonGraphic = newItem.GetComponentInChildren<SkeletonGraphic>();
            var skeletonAsset = Utils.SpineLoad.GetAsset(mandId.ToString(), spining);

            skeletonGraphic.skeletonDataAsset = skeletonAsset;
            skeletonGraphic.Initialize(false);
            skeletonGraphic.AnimationState.SetAnimation(0, animation, true);

            // The id as name is what Refresh, Reset_ScrollPage and Reset_CenterItem rely on.
            newItem.name = mandId.ToString();

            Debug.Log("Initailize_MandList : " + string.Format("Character/{0}/{1}", mandId, spining));

            if (mandId == 1)
            {
                Debug.Log("Basic character : " + mandId.ToString());
                newItem.GetComponentInChildren<SkeletonGraphic>().color = Color.white;
            }
            else
            {
                if(UserInfo.User_Characters.IsValidId(mandId))
                {
                    if (UserInfo.User_Characters.IsEnable(mandId))
                    {
                        Debug.Log("Unlocked : " + mandId.ToString());
                        newItem.GetComponentInChildren<SkeletonGraphic>().color = Color.white;
                    }
                }
            }
        }
        // The template leaves Item_Parent, so that parent holds only character items whose names
        // parse as ids.
        Item_Child.SetParent(null);
        Item_Child.gameObject.SetActive(false);

        // Both observers are added before the swipe page is initialised.
        MandNavigation.AddObserver_ResetPage(Reset_ScrollPage);
        Scroll_MandList.GetComponent<Scroll_SwipePage>().AddObserver_CenterItem(Reset_CenterItem);
        Scroll_MandList.GetComponent<Scroll_SwipePage>().Initialize();

        // Scroll setup and the page jump run two end-of-frame yields later, but loading is hidden
        // right away.
        StartCoroutine(Wait_SecondFrame());

        Debug.Log("MandScroll_UI.1");
        LoadSceneManager.Instance.Loading_Off();
    }

    IEnumerator Wait_SecondFrame()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        Scroll_MandList.Initialize();

        var query = "charatery_selected_category";
        // A stored 0, which is also the default when the key is missing, falls back to the
        // representative character. The key is then overwritten with the representative id, so
        // another stored choice lasts one open only.
        var currentIndex = PlayerPrefs.GetInt(query);

        if (currentIndex == 0)
        {
            Reset_ScrollPage(int.Parse(UserInfo.User_RepCharacter));
        }
        else
        {
            Reset_ScrollPage(currentIndex);
        }

        PlayerPrefs.SetInt(query, int.Parse(UserInfo.User_RepCharacter));
    }


    void Reset_ScrollPage(int pageName)
    {
        Debug.Log("Reset_ScrollPage : " + pageName);
        // Maps an id to its sibling index, e.g. id 5 found as the third child gives index 2, and
        // resets the swipe page there.
        var index = Item_Parent.Find(pageName.ToString()).GetSiblingIndex();
        Scroll_MandList.GetComponent<Scroll_SwipePage>().Reset_Page(index, false);
    }

    /// <summary>
    /// The centred item's name is passed as a string id to the voice list and both Mand_UI
    /// commands, and the navigator moves to the item's sibling index.
    /// </summary>
    void Reset_CenterItem(Transform item)
    {
        Debug.Log("MandScroll_UI.3 : " + item.name);
        //name of item game obj is mand uid.
        MandVoiceList_UI.Initialize_List command1 = new MandVoiceList_UI.Initialize_List(item.name);
        Mand_UI.Mand_Info_Initialize command2 = new Mand_UI.Mand_Info_Initialize(item.name);
        Mand_UI.Mand_SD_Initailize command3 = new Mand_UI.Mand_SD_Initailize(item.name);
        ExecuteCommand_UI(command1);
        ExecuteCommand_UI(command2);
        ExecuteCommand_UI(command3);

        MandNavigation.OnReset_Navigation(item.GetSiblingIndex());
    }

    #endregion
}
