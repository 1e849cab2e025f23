/*
 * Quest popup that pages through numbered chapters (quest groups) and lets the player claim
 * chapter and per-quest rewards. Registration sets up the canvas and subscribes
 * Request_QuestReward, then asks Quest_CL for the chapter count. Set_PageMax stores that count and
 * calls Init_Page, which requests the current chapter's group and quests. HandleAction_QuestGroup
 * then draws the header and reuses or creates rows. Both kinds of claim go through
 * Recieve_AchievementReward, whose callback updates lobby notices and redraws from the returned
 * data. A null group or an empty quest list closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using OwlLibForUnity.EventUtil;
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;

public class Quest_UI : UI_Component_PopUp
{
	public Transform Item_parent;
	public Transform Item_origin;

	/// <summary>
	/// Chapters are numbered from 1 to Count_Chapters.
	/// </summary>
	private int Count_Chapters;
	private int Current_Chapter;

	public Button Btn_ChapterLeft, Btn_ChapterRight;
	public Button Btn_ChapterReward;

	public Text Text_ChapterName;
	public Text Text_ChapterDescript;

	public Slider Slider_ChapterProgress;
	public Image Image_Slider_ChapterHandle;
	public Text Text_ChapterReward_value;

	private RewardItem recieved_item;
	/// <summary>
	/// Uid of the last quest row claimed, used to clear its new mark; chapter claims leave it
	/// unchanged.
	/// </summary>
	private int requestedRewardId;

    public override void Handle_Dispose (EventCommunicator communicator)
	{
		communicator.UnRegist<Request_QuestReward> (Handle);
	}

	public override void Handle_Regist (EventCommunicator communicator)
	{
		var canvas = GetComponent<Canvas> ();
		if (canvas != null) {
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = "UI_2";
		}

		communicator.Regist<Request_QuestReward> (Handle);

		// Paging starts at the player's highest unlocked story chapter.
		Current_Chapter = UserInfo.User_Story_UnlockChapter;
		this.ExecuteCommand_CL<Quest_CL.Get_QuestGroupCount> (
			new Quest_CL.Get_QuestGroupCount (Set_PageMax));

		Btn_ChapterLeft.onClick.AddListener(OnClick_PageLeft);
		Btn_ChapterRight.onClick.AddListener(OnClick_PageRight);
		Btn_ChapterReward.onClick.AddListener (OnClick_ChapterReward);

		// Replaces any inspector value with the slider handle's Image, which is the graphic the
		// claim tween animates.
		Image_Slider_ChapterHandle = Slider_ChapterProgress.targetGraphic.GetComponent<Image>();

		// tutorial start
		StartCoroutine (Utils.Tutorial.Wait_StartTutorial ("Quest"));
	}

	void Set_PageMax(int count) {
		// A zero or negative chapter count closes the popup before any page is drawn.
		if (count <= 0) {
			OnClick_Close ();
			return;
		}

		Count_Chapters = count;
		Init_Page ();
	}

	#region OnClick -----
	public void OnClick_PageLeft() {
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		if (Current_Chapter <= 1) return; // 첫번째 페이지.
		Current_Chapter--;
        Init_Page ();
	}
	public void OnClick_PageRight() {
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		// The click handler checks only Count_Chapters, while Init_Page enables the right button
		// only below the unlocked chapter.
		if (Current_Chapter >= Count_Chapters) return; // 마지막 페이지.
		Current_Chapter++;
		Init_Page ();
	}
	#endregion
	private void Init_Page() {
        Debug.Log ("Quest_UI.Init_Page");
		Btn_ChapterLeft.interactable = Current_Chapter > 1;
		// Example: with chapter 3 unlocked and chapter 3 shown, the right button is disabled even
		// if more chapters exist.
		Btn_ChapterRight.interactable = Current_Chapter < UserInfo.User_Story_UnlockChapter;
		this.ExecuteCommand_CL<Quest_CL.Get_QuestGroupInfo> (
			new Quest_CL.Get_QuestGroupInfo (Current_Chapter, HandleAction_QuestGroup));
		Show_Window ();
	}

	#region HandleAction -----
	void HandleAction_QuestGroup(Quest_CL.QuestGruop? group, List<Quest_CL.QuestItem> items) {
		if (group == null || items.Count <= 0) {
			OnClick_Close ();
			return;
		}
		Text_ChapterName.text = group.Value.info.title;
		Text_ChapterDescript.text = group.Value.info.descript;
		// Progress is completed quests over quest count. Example: current_value 3 with 4 quests
		// gives 0.75, and 4 of 4 gives 1, which enables the chapter reward.
		Slider_ChapterProgress.value = (float)group.Value.current_value / items.Count;

		// reward, comlplete 처리.
		Text_ChapterReward_value.text = group.Value.info.reward_item [0].ItemCount.ToString();
		// Rewind then Kill restores the handle colour and removes any running yoyo tween, so
		// redraws never stack looping tweens.
		Image_Slider_ChapterHandle.DORewind ();
		Image_Slider_ChapterHandle.DOKill ();
		if (!group.Value.IsComplete) {
			// 보상 버튼 활성화 여부.
			Btn_ChapterReward.interactable = this.Slider_ChapterProgress.value >= 1;
			if (Btn_ChapterReward.interactable) {
				Text_ChapterDescript.text = DB.Get_DBText (145);
				// 보상 획득간 색깔 애니메이션 준다.
				Image_Slider_ChapterHandle.DOColor (new Color (1f, 1f, 1f, 0.5f), Const.Default_Animation_Time).SetLoops(-1, LoopType.Yoyo);
			}
		}
		else {
			// 이미 보상을 했다.
			Btn_ChapterReward.interactable = false;
			// A chapter already claimed shows fixed DB texts in place of its description and
			// reward count.
			Text_ChapterDescript.text = DB.Get_DBText(144);
			Text_ChapterReward_value.text = DB.Get_DBText(156);
		}


		Quest_Item j;
		int i = 0;
		// Rows are pooled by index. Example: with 3 children and 5 quests, children 0–2 are reused
		// and 2 rows are created from Item_origin. With 5 children and 3 quests, children 3–4 are
		// hidden by the loop below.
		for (; i < items.Count; i++) {
			if (i >= this.Item_parent.childCount) {
				j = Item_origin.Instantiate_To<Quest_Item> (Item_parent);
			} else {
				Item_parent.GetChild(i).gameObject.SetActive(true);
				j = Item_parent.GetChild(i).GetComponent<Quest_Item>();
			}
			j.Init (items [i]);
		}
		if (i < Item_parent.childCount) {
			for (; i < Item_parent.childCount; i++) {
				Item_parent.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	#endregion
		
    #region ChapterReward recieve ----------
    private void OnClick_ChapterReward()
	{
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		// A chapter claim passes the chapter number, while a row claim below passes the quest item
		// itself.
		this.ExecuteCommand_CL<Quest_CL.Recieve_AchievementReward> (
			new Quest_CL.Recieve_AchievementReward( HandleAction_ReciveReward, Current_Chapter ));
	}
	public void Handle(Request_QuestReward command) {
		recieved_item = command.item.reward_item [0];
		requestedRewardId = command.item.uid;
		this.ExecuteCommand_CL<Quest_CL.Recieve_AchievementReward> (
            new Quest_CL.Recieve_AchievementReward(HandleAction_ReciveReward, command.item ));
	}
    void HandleAction_ReciveReward(Quest_CL.QuestGruop? group, List<Quest_CL.QuestItem> items) {
		if (group == null || items.Count <= 0) {
			OnClick_Close ();
			return;
		}
		// Clears the claimed quest's new mark, if it still has one.
		if (QuestData.AchievementsNewList.Contains(requestedRewardId)) {
			QuestData.AchievementsNewList.Remove (requestedRewardId);
		}

		// The lobby's mail and quest notices are refreshed after a successful claim.
		LobbyManager_UI.Instance.NewMail (true);
		LobbyManager_UI.Instance.NewQuest ();

		// notice
		DataBox.Message_Toast(DB.Get_DBText(223));

        // The page is redrawn from the group data returned with the claim, without a second
        // request.
        HandleAction_QuestGroup (group, items);
    }
	#endregion


	public class Request_QuestReward : EventCommandObject<Request_QuestReward> {
		public DB.QuestItem item;
		public Request_QuestReward(DB.QuestItem _item) {
			item = _item;
		}
	}
}
