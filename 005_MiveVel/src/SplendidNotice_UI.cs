/*
 * Reward popup filled by a SetContents command that carries the reward item, earned stars, a
 * regame flag and an optional follow-up action. Handle fills the icon, title, comment, name and
 * count, then shows the window and plays the reward sound. SD character icons come from an asset
 * bundle once it loads; all other icons come from the sprite atlas. Closing in the scene with
 * build index 5 opens the puzzle stage clear view with the stored stars and regame flag. The
 * follow-up action runs after the close animation ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ShareFormat;
using OwlLibForUnity.EventUtil;

public class SplendidNotice_UI : UI_Component_PopUp
{
	public RectTransform Group_ScaleUp;
	public Image Item_icon;
	public Text Itme_name;
	public Text Item_value;
	// sd, character, shop chest, etc 
	public Text Item_title;
	public Text Item_comment;

	/// <summary>
	/// Set from each command and passed on to the stage clear view on close.
	/// </summary>
	[HideInInspector]
	public int Earn_star;

	public GameObject Group_ItemInfo;

	private object item;

	/// <summary>
	/// Follow-up run after the close animation; null means nothing runs.
	/// </summary>
	private System.Action next;

	bool ReGame;

	#region Handle ---------
	public override void Handle_Regist (EventCommunicator communicator)
	{
		communicator.Regist<SetContents> (Handle);
		var canvas = GetComponent<Canvas> ();
		if (canvas != null) {
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = "UI_2";
		}
	}
	public override void Handle_Dispose (EventCommunicator communicator)
	{
		communicator.UnRegist<SetContents> (Handle);
	}
	private void Handle(SetContents command) {
		Debug.Log ("Mail_Item.Set : "+command.item.RewardType.ToString ());
		Debug.Log ("Mail_Item.Set : "+command.item.ItemType.ToString ());
		Debug.Log ("Mail_Item.Set : "+command.item.ItemCount.ToString ());
		Earn_star = command.earn_star;
		ReGame = command.regame;
		next = command.action;

		string icon_name = string.Empty;
		// icon name setting.
		if (command.item.RewardType == RewardTypes.SD_CHARACTER) {
			Dictionary<string, string> sd = DB.Get_Reward_SDInfomation(command.item.ItemType);
			Group_ItemInfo.SetActive (false);
			icon_name = sd ["asset_name"];
			// The sprite is set only when the bundle load reports success, and it is sized again
			// then, because the SetNativeSize call below runs before the new sprite arrives.
			AssetBundle_Manager.instance.LoadAssetBundle_OfName ((success) => {
				if (success){
					Item_icon.sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(
						"sd_character.unity3d", icon_name);
					Item_icon.SetNativeSize();
				}
			}, false, Const.AssetBundles.Mand_SD.GetDescription ());

			// Sd name
			// 수속 인물
			Item_title.text = string.Format("{0}\n{1}", sd["sub_name"], sd["name"]);

			Item_comment.text = DB.Get_DBText (182);
			Item_icon.SetNativeSize ();
		} 
		else {
			icon_name = DB.Get_ItemIconName(command.item.RewardType, command.item.ItemType);
			Item_icon.sprite = Utils.SpriteAtlas.GetSprite ("Icon", icon_name);

			if (command.item.RewardType == RewardTypes.MAIN_CHARACTER) {
				Group_ItemInfo.SetActive (false);
				Item_title.text = DB.Get_Character_name (command.item.ItemType.ToString ());
			} else {
				Item_title.text = string.Empty;
			}
			// DirectInventory selects DB text 144 instead of 68.
			Item_comment.text = DB.Get_DBText (!command.DirectInventory ? 68 : 144);
			// Atlas icons are scaled by 1.5; the SD branch sets no scale.
			Item_icon.rectTransform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		}
		// item name setting
		Itme_name.text = DB.Get_ItemName(command.item.RewardType, command.item.ItemType);
		Item_value.text = command.item.ItemCount.ToString ();

		// show and play sound
		Show_Window ();
        SoundManager.instance.Effect_Play(SoundManager.SE_.Reward);
	}
    #endregion

	public override void OnClick_Close()
    {
		base.OnClick_Close ();
        
		// The stage clear view is opened only from the scene at build index 5, using the current
		// maximum puzzle stage.
		if (SceneManager.GetActiveScene().buildIndex == 5){
			DataBox.Excute_ExternalEventCommand_UI<Puzzle_StageClear.View>(
				new Puzzle_StageClear.View(ReGame, UserInfo.Puzzle_Max_Stage, Earn_star));
		}
    }

	public override void OnEnd_CloseAnimation() {
		Debug.Log ("OnEnd_CloseAnimation");
		base.OnEnd_CloseAnimation ();
		// The follow-up runs once each time the close animation ends.
		if (next != null) next();
	}


    #region command ----------
    public class SetContents : EventCommandObject<SetContents> {
        public RewardItem item;
        public bool DirectInventory;
        public int earn_star;
        public bool regame;
        public System.Action action;

        /// <summary>
        /// Stars default to 0, the action to null and regame to false.
        /// </summary>
        public SetContents(RewardItem _item, bool directInventory, int _earn_star = 0, System.Action _action = null, bool _regame = false) {
            item = _item;
            DirectInventory = directInventory;
            earn_star = _earn_star;
            action = _action;
            regame = _regame;
        }
    }
    #endregion
}
