/*
 * Shows the daily reward popup: on registration it puts the canvas on the main camera, registers
 * with DataBox's popup list, plays the reward sound and half a second later asks DailyReward_CL
 * for the reward. The reward and effect objects appear only once two things have happened, the
 * server reply arriving in OnEnd_GetRewardItem and the tea animation ending in OnEnd_TeaAnimation.
 * Each handler records its own completion in item or teaAniEnd and then checks the other one, so
 * the reveal happens whichever comes second. A failed reply destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

using static Const;

using OwlLibForUnity;
using OwlLibForUnity.EventUtil;

using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ShareFormat;

public class DailyReward_UI : UI_Component_Base
{
    public FadeInOut         Image_Skip;
    public Button            Button_Skip;

    public GameObject        Object_TeaAni;
    public GameObject        Object_Effect;
    public GameObject        Object_Reward;

    public Image             Image_Reward;
    public Text              Name_Reward;
    public Custom_BitmapNumber       Count_Reward;

    private RewardItem       item;
    /// <summary>
    /// Set only by OnEnd_TeaAnimation and read by OnEnd_GetRewardItem when the reply arrives.
    /// </summary>
    private bool             teaAniEnd = false;

    public override void Handle_Regist(EventCommunicator communicator)
    {
        var canvas = GetComponent<Canvas>();

        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
        }

        Debug.Log("Handle_Regist");
        // Registers this popup with DataBox, passing OnClose as its close callback.
        DataBox.PopUp_Add(true, () => OnClose());

        Button_Skip.interactable = false;
        // Invoke looks the method up by name, so renaming GetRewardItem would stop the request
        // without a compile error.
        Invoke("GetRewardItem", 0.5f);
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Daily_Reward);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    public override void OnClick_Close()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Destroy(gameObject);
    }

    public void GetRewardItem()
    {
        Debug.Log("GetRewardItem");
        DailyReward_CL.GetDailyReward command = new DailyReward_CL.GetDailyReward(OnEnd_GetRewardItem);
        ExecuteCommand_CL(command);
    }

    public void OnEnd_GetRewardItem(bool success, RewardItem item)
    {
        if (success)
        {
            this.item = item;

            Debug.Log(item.RewardType);
            Debug.Log(item.ItemType);
            Debug.Log(item.ItemCount);

            string image = DB.Get_ItemIconName(item.RewardType, item.ItemType);

            Image_Reward.sprite = Utils.SpriteAtlas.GetSprite("Icon", DB.Get_ItemIconName(item.RewardType, item.ItemType));
            Image_Reward.SetNativeSize();

            Name_Reward.text = DB.Get_ItemName(item.RewardType, item.ItemType);
            Count_Reward.Set_Number(item.ItemCount);

            LobbyManager_UI.Instance.NewMail(true);

            // The reply came after the animation, so the reward is revealed now; otherwise
            // OnEnd_TeaAnimation reveals it.
            if (teaAniEnd)
            {
                Object_Reward.SetActive(true);
                Object_Effect.SetActive(true);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void OnEnd_TeaAnimation()
    {
        teaAniEnd = true;

        // item stays null until a successful reply, so an animation that ends first only sets the
        // flag.
        if (item != null)
        {
            Object_Reward.SetActive(true);
            Object_Effect.SetActive(true);
        }
    }

    public void OnClick_Skip()
    {
        DataBox.PopUp_Close(true);
    }

    private void OnClose()
    {
        OnDestroyMe();
    }
}
