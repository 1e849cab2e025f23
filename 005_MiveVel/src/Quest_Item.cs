/*
 * One row of the quest list. Init copies the quest's text, counter, progress and first reward into
 * the row and keeps its DB.QuestItem. A click then sends that item to Quest_UI as a
 * Request_QuestReward, so Init must run before the button is used.
 */
using UnityEngine;
using UnityEngine.UI;
using static Petito_Share.Petito_Enum;

public class Quest_Item : MonoBehaviour {
	public GameObject Mark_Complete;
	public Image Mark_ReadyReward;

	public Text Text_Title;
	public Text Text_Values;

	public Slider Slider_Progress;

	public Button Btn_Reward;
	public Text Btn_Text;

	public Image Item_icon;

	public Custom_BitmapNumber Bitmap_RewardCount;

	DB.QuestItem quest_item;

	public void Start() {
		// The listener is added once here; a reused row only gets Init again, so listeners do not
		// pile up.
		Btn_Reward.onClick.AddListener (OnClick_RewardRequest);
	}
	public void Init(Quest_CL.QuestItem item) {
		quest_item = item.info;
		Text_Title.text = item.info.descript;
		Text_Values.gameObject.SetActive (item.info.type != Const.QuestType.StoryOpen);
		// 진행 상태 보여주지 않는다.
		Text_Values.text = item.current_value + "/" + item.info.complete_value;
		Slider_Progress.value = item.progress_value;

		// icon 설정
		string icon_name = DB.Get_ItemIconName (item.info.reward_item[0].RewardType, item.info.reward_item[0].ItemType);
		Item_icon.sprite = Utils.SpriteAtlas.GetSprite ("Icon", icon_name);
		Item_icon.SetNativeSize();

		Bitmap_RewardCount.Set_Number (item.info.reward_item [0].ItemCount);

		// A progress of 1 or more means the quest can be claimed.
		Mark_ReadyReward.enabled = item.progress_value >= 1;
		Mark_Complete.SetActive (item.IsComplete);
		// A completed quest always gets a disabled button; otherwise the button is enabled only
		// when ready, with grey (100,100,100) text when not.
		if (Mark_Complete.activeSelf) {
			Btn_Reward.interactable = false;
		}
		else {
			Btn_Reward.interactable = Mark_ReadyReward.enabled;
			if (!Mark_ReadyReward.enabled)
				Btn_Text.color = new Color32 (100, 100, 100, 255);
			else
				Btn_Text.color = Color.white;
		}
	}


	public void OnClick_RewardRequest() {
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		Debug.Log ("OnClick_RewardRequest : reward uid=" + quest_item.uid);
		DataBox.Excute_ExternalEventCommand_UI<Quest_UI.Request_QuestReward> (
			new Quest_UI.Request_QuestReward (quest_item));
	}

}
