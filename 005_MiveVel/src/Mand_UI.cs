/*
 * Runs the character detail screen. Commands select a character and its SD model, and the screen
 * fills the name, description, lock state and price from the local database and user data. The
 * player can set the representative character or buy a locked one. Handle(Mand_Info_Initialize)
 * stores current_mand_id, which the later buttons and server callbacks read, so that command must
 * arrive first. Message_AskBuy holds a purchase in BuyCharacter until the yes button runs it: star
 * purchases go to the server and real-money purchases to the in-app purchase manager, and both end
 * in Result_Buy_Item.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using System;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using static Petito_Share.Petito_Enum;
using DG.Tweening;

public class Mand_UI : UI_Component_Base {


	public RectTransform[] iPhone_M_RepositionTransforms_top;
	public RectTransform[] iPhone_M_RepositionTransforms_bottom;


	/// <summary>
	/// True while the SD popup is at full scale; each OnClick_DotView call shrinks or grows it to
	/// match and then flips the flag.
	/// </summary>
	private bool IsOnMand_SD;
	public GameObject New_Sd;
	public Transform Mand_SDPopup;
	public SD_Controller Mand_SD;
	public GameObject Symbol_RepCharacter;
	public Button Button_SelectRepMand;
	public GameObject Icon_SelectRepMand;
	public GameObject Panel_Locked;
	public GameObject Text_Locked;
	public GameObject Icon_Locked;

	public Text Label_MandName;
	public Text Label_MandInfomation, Label_MandInfomationBord;

	public Custom_BitmapNumber AddMoveCount;

	public Animator Popup_Buy;
	public Text Popup_Price;
	public Text Popup_Name;
	public GameObject Popup_Price_Icon;

	public GameObject Panel_Bonus_buy;
	public GameObject Panel_Bonus_basic;

	public Button Button_DotView;
	public Button Button_CutinView;
	public Button Button_Info;

	public Animator Popup_Info;
	public Animator TopMenu;

	public GameObject Button_Buy;
	public Text 	  Price_Star;
	public Text 	  Price_RealMoney;
	public GameObject Rect_Price;
	public Custom_BitmapNumber Num_Price;

	/// <summary>
	/// Action chosen in OnClick_Buy and stored by Message_AskBuy; it runs when the player confirms.
	/// </summary>
	private Action BuyCharacter;

	/// <summary>
	/// Numeric string id of the character on screen, set by Handle(Mand_Info_Initialize) and parsed
	/// with int.Parse by most handlers.
	/// </summary>
	private string current_mand_id;

	public override void Handle_Regist(EventCommunicator communicator){
		// With the flag set to true, the animated OnClick_DotView call below shrinks the SD popup
		// and leaves the flag false, so the screen opens with it hidden.
		IsOnMand_SD = true;
		New_Sd.SetActive (UserInfo.Get_New_Sd ().Count > 0);
		OnClick_DotView (false);
		communicator.Regist<Mand_SD_Initailize> (Handle);
		communicator.Regist<Mand_Info_Initialize> (Handle);
		iPhone_M_RepositionTransforms_top.iPhone_X_Display (iPhone_M_RepositionTransforms_bottom);
		// Closing this popup entry runs OnClose, which returns to the lobby scene.
		DataBox.PopUp_Add (true, OnClose);
	}

	public override void Handle_Dispose(EventCommunicator communicator){
		communicator.UnRegist<Mand_SD_Initailize> (Handle);
		communicator.UnRegist<Mand_Info_Initialize> (Handle);

	}

	public void OnClose(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
	}

	public override void OnClick_Close()
	{
		DataBox.PopUp_Close (true);
	}

	public class Mand_Info_Initialize : EventCommandObject<Mand_Info_Initialize>{
		public string mand_id;

		public Mand_Info_Initialize(string _mand_id){
			mand_id = _mand_id;
		}
	}

	public void OnClick_SelectRepMand(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		Debug.Log ("Mand_UI.OnClick_SelectRepMand() : " + current_mand_id);

		// The loading overlay stays on until HandleAction_SelectCharacter turns it off.
		var send_data = new UserChoiceMainCharacterUpdateRequest ();
		send_data.CharacterId = int.Parse(current_mand_id);

		HttpManager.Instance.RunRequest_User<UserChoiceMainCharacterUpdateRequest, UserChoiceMainCharacterUpdateResponse>(send_data, HandleAction_SelectCharacter);
		LoadSceneManager.Instance.Loading_On();
	}
	void HandleAction_SelectCharacter(UserChoiceMainCharacterUpdateResponse response, UserChoiceMainCharacterUpdateRequest request){

		Debug.Log("@@ Mand id : " + response.BeforeCharacterId + " --> " + response.AfterCharacterId);
		LoadSceneManager.Instance.Loading_Off();

		// A nonzero result shows the server error and leaves the local representative unchanged.
		if (response.ResultNumber != 0) {
			DataBox.Message_Error_Server(response.ResultNumber);
			return;
		}
		int changedID = response.AfterCharacterId;

		UserInfo.Set_User_RepCharacter(changedID.ToString());

		// The id is saved to PlayerPrefs and the asset name picks the voice to play, but only when
		// a Character_Scripts row exists.
		var query = DBManager.Instance.GET_data (string.Format ("select asset_name from Character_Scripts where character_uid={0}", int.Parse (current_mand_id)));	
		if (query.Step ()) {
			const string prefabs_key_main = "charatery_selected_category";
			PlayerPrefs.SetInt (prefabs_key_main, int.Parse (current_mand_id));

			var assetname = query.GetString ("asset_name");
			SoundManager.instance.Voice_Play (assetname);
		}
		query.Release ();

		// Redraws the button so it now shows the representative text and can't be clicked.
		Reset_Rep_Symbol ();
	}

	public void OnClick_DotView(bool direct = false){
		// With direct true the scale is set at once; otherwise it tweens over the default
		// animation time. DOKill stops any running tween first so two tweens never fight over the
		// scale.
		if (direct) {
			if (IsOnMand_SD) {
				Mand_SDPopup.DOKill ();
				Mand_SDPopup.localScale = Vector3.zero;
			} else {
				Mand_SDPopup.DOKill ();
				Mand_SDPopup.localScale = Vector3.one;
			}
		} else {

			if (IsOnMand_SD) {
				Mand_SDPopup.DOKill ();
				Mand_SDPopup.DOScale (Vector3.zero, Const.Default_Animation_Time);
			} else {
				Mand_SDPopup.DOKill ();
				Mand_SDPopup.DOScale (Vector3.one, Const.Default_Animation_Time);
			}
		}

		IsOnMand_SD = !IsOnMand_SD;
	}

	public void OnClick_CutinView(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		// Loads the sprite named "full_" plus the id, e.g. full_3, and sends it with the id to the
		// cut-in view.
		ExecuteCommand_UI(new MandCutinView_UI.View(current_mand_id, AssetBundle_Manager.instance.LoadAsset_Sprite (Const.AssetBundles.Mand_Stand.GetDescription (), string.Format ("full_{0}", current_mand_id))));
	}

	public void OnClick_MandAlbum(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		SoundManager.instance.Stop_Voice ();

		LoadSceneManager.Instance.LoadScene (LoadSceneManager.Scene.Scene_AlbumMand);
	}

	public void OnClick_IllustAlbum(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);

		int count = 0;
		// Counts unlocked illustrations for ids 1 to LimitMaxId minus one; if there are none, a
		// message shows instead of the album opening.
		for (int i = 1; i < UserInfo.User_Illusts.LimitMaxId; i++) {
			if(UserInfo.User_Illusts.IsEnable(i)){
				++count;
			}
		}
		
		if (count == 0) {
			DataBox.Message_NoneTitle(DB.Get_DBText(98));
			return;
		}

		SoundManager.instance.Stop_Voice ();
		LoadSceneManager.Instance.LoadScene (LoadSceneManager.Scene.Scene_AlbumIllust);
	}

	private void Handle(Mand_Info_Initialize command){
		Debug.Log ("Mand_Info_Initialize");

		// Set before Reset_Rep_Symbol, which reads it.
		current_mand_id = command.mand_id;
		Reset_Rep_Symbol ();
		Label_MandName.text = DB.Get_Character_name (current_mand_id);
		Popup_Name.text = DB.Get_Character_name (current_mand_id);

		// Character "1" shows the basic bonus panel; every other character shows the buy bonus
		// panel.
		Panel_Bonus_buy.SetActive (current_mand_id != "1");
		Panel_Bonus_basic.SetActive (current_mand_id == "1");

		var query = DBManager.Instance.GET_data(string.Format("select * from character_list where uid='{0}'", int.Parse (current_mand_id)));
		query.Step ();
		// The description fills both the text and its border copy.
		Label_MandInfomation.text = query.GetString ("information_illust");
		Label_MandInfomationBord.text = query.GetString ("information_illust");
		query.Release ();

		if (!UserInfo.User_Characters.IsEnable (int.Parse (current_mand_id))) {
			
			int chapter = DB.Get_Character_unlockChapter (current_mand_id);

			var query_character_list = DBManager.Instance.GET_data(string.Format("select * from character_list where uid='{0}'", int.Parse (current_mand_id)));
			if (query_character_list.Step ()) {
				// price_type 2 means stars: the numeric price shows, with a border when
				// Consumer_Star covers it, e.g. a price of 300 with 500 stars. price_type 1 shows
				// the real-money button.
				Button_Buy.transform.Find ("Star").gameObject.SetActive (query_character_list.GetInteger ("price_type") == 2);
				Button_Buy.transform.Find ("RealMoney").gameObject.SetActive (query_character_list.GetInteger ("price_type") == 1);
				Rect_Price.SetActive(query_character_list.GetInteger("price_type") == 2);
				Rect_Price.transform.Find ("Image_border").gameObject.SetActive (
						(query_character_list.GetInteger("price") <= UserInfo.Consumer_Star));
				Num_Price.Set_Number (query_character_list.GetInteger ("price"));

				Popup_Price.text = query_character_list.GetString ("price_display");
				query_character_list.Release ();
			}
			// An unowned character's SD popup is closed at once if it is open.
			if (IsOnMand_SD) {
				OnClick_DotView (true);
			}
		}
	}

	private void Reset_Rep_Symbol(){
		
		// The representative button shows only for owned characters and can be clicked only when
		// this one isn't already the representative; its label is text 93 for the representative
		// and 94 otherwise.
		bool isEnable = UserInfo.User_Characters.IsEnable(int.Parse(current_mand_id));
		bool IsRepCharacter = UserInfo.User_RepCharacter.Equals (current_mand_id);
		Button_SelectRepMand.gameObject.SetActive (isEnable);
		Button_SelectRepMand.interactable = isEnable && !IsRepCharacter;
		Button_SelectRepMand.GetComponentInChildren<Text> ().text = DB.Get_DBText (IsRepCharacter ? 93 : 94);

		Icon_SelectRepMand.SetActive (IsRepCharacter);
		Button_DotView.interactable = isEnable;
		Button_CutinView.interactable = isEnable;

		int chapter = DB.Get_Character_unlockChapter (current_mand_id);
		int story = DB.Get_Character_unlockStory (current_mand_id);
		// A positive unlock chapter uses text 132 formatted with chapter and story, while chapter
		// 0 uses text 246. isCorrectLocked negates Check_Chapter_Locked for the next chapter, e.g.
		// unlock chapter 3 checks chapter 4.
		bool isNomalLocked = chapter > 0;
		bool isCorrectLocked = !UserInfo.Check_Chapter_Locked (chapter + 1);
		if (DB.Is_iOS_Review) {
			// In this branch the buy button always shows and every lock and price element is
			// hidden.
			Button_Buy.SetActive (true);
			Panel_Locked.SetActive (false);
			Text_Locked.SetActive (false);
			Icon_Locked.SetActive (false);
			Rect_Price.SetActive(false);
		} else {
			Rect_Price.SetActive(!isEnable);
			Panel_Locked.SetActive (!isEnable);
			Text_Locked.GetComponent<Text> ().text = !isNomalLocked ? DB.Get_DBText (246) : string.Format (DB.Get_DBText (132), chapter, story);
			// For a story-unlock character the lock icon and buy button both follow
			// isCorrectLocked; otherwise the icon is always on. Owned characters never show the
			// buy button.
			Icon_Locked.SetActive (isNomalLocked ? isCorrectLocked : true);
			Button_Buy.SetActive (isEnable ? false : isCorrectLocked);
		}

		var query = DBManager.Instance.GET_data ("select * from character_list where uid > 1");
		// Sums reward_add_turn over owned characters with uid above 1, e.g. 3 and 5 give 8; one
		// digit moves the label to x 20, two or more to x 10.
		int addTurn = 0;
		while (query.Step ()) {
			if (UserInfo.User_Characters.IsEnable (query.GetInteger ("uid"))) {
				addTurn += query.GetInteger ("reward_add_turn");
			}
		}
		query.Release ();
		AddMoveCount.Set_Number (addTurn);
		AddMoveCount.transform.parent.localPosition = addTurn < 10 ? new Vector2 (20, 0) : new Vector2(10,0);

		// Tells the voice list whether voices are usable, reloads it for this id, then refreshes
		// the scroll view.
		MandVoiceList_UI.VoiceAvailable voiceEvent = new MandVoiceList_UI.VoiceAvailable(isEnable);
		ExecuteCommand_UI (voiceEvent);

		MandVoiceList_UI.Initialize_List listEvent = new MandVoiceList_UI.Initialize_List(current_mand_id);
		ExecuteCommand_UI (listEvent);

		MandScroll_UI.Refresh refreshEvent = new MandScroll_UI.Refresh ();
		ExecuteCommand_UI (refreshEvent);
	}

	public class Mand_SD_Initailize : EventCommandObject<Mand_SD_Initailize>{
		public string mand_id;

		public Mand_SD_Initailize(string _mand_id){
			mand_id = _mand_id;
		}
	}
	private void Handle(Mand_SD_Initailize command){
		Debug.Log ("Mand_UI.Mand_SD_Initailize() : " +command.mand_id);

		Mand_SD.Initialize(DB.Get_Character_sd_bundlename(command.mand_id), DB.Get_Character_sd_name(command.mand_id));
	}

	public void OnClick_Buy(){
		int uid = int.Parse(current_mand_id);
		// Owned characters return at once, so a repeated click can't start a second purchase.
		if (UserInfo.User_Characters.IsEnable (uid)) {
			return;
		}
		string sql = string.Format ("select * from character_list where uid='{0}'", uid);
		var query = DBManager.Instance.GET_data (sql);
		if (query.Step ()) {
			switch (query.GetInteger ("price_type")) {
			case 1:
				// Real money: the shop row for shop_uid gives the product uid, and confirming
				// starts the in-app purchase with Result_Buy_Item as its callback.
				TopMenu.GetComponent<Animator> ().SetTrigger ("toggle");

				Popup_Price_Icon.SetActive(false);

				Shop_CL.Shop_data shop_data = DB.Get_ShopData (query.GetInteger ("shop_uid"));

				int purch_uid = shop_data.uid;
				Message_AskBuy (()=>{
					SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
					IapManager.Instance.Purchase (purch_uid, Result_Buy_Item);
				});
				break;
			case 2:
				// Stars: the request carries the current star count, the unlock chapter and story,
				// the price as UnlockStar and one sub-chapter reward.
				TopMenu.GetComponent<Animator> ().SetTrigger ("toggle");
				Popup_Price_Icon.SetActive(true);

				var request = new BuyCharacterRequest ();
				request.CharacterId = uid;
				request.Star = UserInfo.Consumer_Star;
				request.UnlockChapter = query.GetInteger ("unlock_chapter_id");
				request.UnlockStory = query.GetInteger ("unlock_story_id");
				request.UnlockStar = query.GetInteger ("price");
				request.OpenSubCahpter = new Petito_Share.ClientServerPacket.ShareFormat.RewardItem {
					RewardType = RewardTypes.SUB_CHAPTER,
					ItemCount = 1,
					ItemType = query.GetInteger ("reward_sub_chapter_id")
				};


				SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
				Message_AskBuy (()=>{
					// The balance is checked only after confirmation; Message_AskBuy_OnClickYes
					// has already turned loading on, so this path turns it off again.
					if (!UserInfo.Check_Cash_Enough (request.UnlockStar)) {
						DataBox.Message_NoneTitle (DB.Get_DBText (46));
						SoundManager.instance.Effect_Play (SoundManager.SE_.Fail);
						LoadSceneManager.Instance.Loading_Off ();
						return;
					}
					Debug.Log ("SEND");
					LoadSceneManager.Instance.Loading_On ();
					HttpManager.Instance.RunRequest_User<BuyCharacterRequest, BuyCharacterResponse> (request, HandleAction_BuyCharacter);
				});
				break;
			default:
				break;
			}
			query.Release ();
		}
	}
	void HandleAction_BuyCharacter(BuyCharacterResponse response, BuyCharacterRequest request){
		Debug.Log ("HandleAction_BuyCharacter: " + response.ResultNumber.ToString ());
		// Only 0 counts as success: the star balance takes the server's value and
		// Result_Buy_Item(true) unlocks locally. Any other value shows the server error.
		switch (response.ResultNumber) {
		default:
			{
				DataBox.Message_Error_Server (response.ResultNumber);
				return;
			}
		case 0:
			{
				UserInfo.Consumer_Star = response.Star;
				Result_Buy_Item (true);
				return;
			}
		}
	}
	public void Result_Buy_Item(bool result){
		LoadSceneManager.Instance.Loading_Off ();
		if (!result) {
			DataBox.Message_NoneTitle (DB.Get_DBText (158));
		} else {
			StoryBookWrap story = new StoryBookWrap ();
			story.StoryType = StoryTypes.SUB_STORY;
			var query_1 = DBManager.Instance.GET_data(string.Format("select * from character_list where uid='{0}'", int.Parse (current_mand_id)));
			query_1.Step ();
			story.Chapter = query_1.GetInteger("reward_sub_chapter_id");
			query_1.Release ();

			// The reward sub-chapter is added unless the story book already has any entry with
			// that chapter number, so a chapter such as 12 is added at most once.
			StoryBookWrap story_finded = UserInfo.User_StoryBook.Find(x=>x.Chapter == story.Chapter);

			if (story_finded == null) {
				UserInfo.User_StoryBook.Add (story);
			} 
			// The character is marked owned before the redraw, so the lock, price and buy elements
			// disappear and the representative button appears.
			UserInfo.User_Characters.SetEnable (int.Parse (current_mand_id));
			Reset_Rep_Symbol ();
		}

		LoadSceneManager.Instance.Loading_Off ();
	}
	private void Message_AskBuy(Action action){
		// Only one pending purchase is kept, and a later call replaces it. The popup-stack entry
		// toggles the top menu back and hides the ask popup.
		BuyCharacter = action;
		Popup_Buy.SetTrigger ("on");
		DataBox.PopUp_Add (false, () => {
			TopMenu.GetComponent<Animator> ().SetTrigger ("toggle");
			SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
			Popup_Buy.SetTrigger ("off");
		});
	}
	public void Message_AskBuy_OnClickYes(){
		DataBox.PopUp_Close (false);
		Debug.Log("Message_AskBuy_OnClickYes");
		// Loading goes on before the stored action runs; the star balance check and
		// Result_Buy_Item turn it off.
		LoadSceneManager.Instance.Loading_On();
		BuyCharacter.Invoke ();
	}
	public void Message_AskBuy_OnClickNo(){
		DataBox.PopUp_Close (false);
		Debug.Log("Message_AskBuy_OnClickNo");
	}


	public void OnClick_Info(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
	}
	public void OnClick_CloseInfo(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
	}
}
