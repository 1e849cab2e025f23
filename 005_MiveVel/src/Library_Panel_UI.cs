/*
 * Runs the story library panel. It listens for six event commands, lays out one Story_Item_UI per
 * story of the chosen chapter, and reacts to selecting, unlocking and buying stories and to
 * showing rewards. Reset_Contents rebuilds List_Items from DB.Get_StoryInfos for Current_type,
 * which OnClick_SwitchStoryCategory sets. Select_Story and OnClick_Show build a
 * DialogueManager_CL.Title and send it on as a client command. Unlocking caches the chapter's
 * rewards and the title of any storyset it unlocks. Popup_Reward then shows these one at a time
 * through a callback chain: SD characters first, then voices, then the sub-chapter notice.
 */
#region namespace
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;
using OwlLibForUnity.EventUtil;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
#endregion namespace

public class Library_Panel_UI : UI_Component_Base
{
	#region Class_Event
	/// <summary>
	/// Library_UI sends this after a successful sub-story purchase; the handler rebuilds the items
	/// for that chapter.
	/// </summary>
	public class Initialize_ChapterContents : EventCommandObject<Initialize_ChapterContents>
	{
		public int chapter_id;
		public Initialize_ChapterContents(int _chapter_id)
		{
			chapter_id = _chapter_id;
		}
	}

	/// <summary>
	/// Library_UI sends this again after an unlock succeeds, so the story opens once it is
	/// unlocked.
	/// </summary>
	public class Select_Story : EventCommandObject<Select_Story>
	{
		public DB.Story_Info story_info;
		public Select_Story(DB.Story_Info _story_info)
		{
			story_info = _story_info;
		}
	}

	public class Unlock_Story : EventCommandObject<Unlock_Story>
	{
		public int chapter_id;
		public int story_id;
		public Unlock_Story(int chapter_id, int story_id)
		{
			this.chapter_id = chapter_id;
			this.story_id = story_id;
		}
	}

	/// <summary>
	/// Carries no data; it shows the rewards cached by the last Unlock_Story.
	/// </summary>
	public class Popup_Reward : EventCommandObject<Popup_Reward>
	{
		public Popup_Reward()
		{
		}
	}

	public class Buy_SubStory : EventCommandObject<Buy_SubStory>
	{
		public int chapter_id;
		public Buy_SubStory(int chapter_id)
		{
			this.chapter_id = chapter_id;
		}
	}

	public class ShowNoStory : EventCommandObject<ShowNoStory>
	{
		public ShowNoStory()
		{
		}
	}
	#endregion Class_Event

	#region PhoneDisplay
	/// <summary>
	/// Passed to SmallFeature_Extensions.iPhone_X_Display in Handle_Regist.
	/// </summary>
	public RectTransform[] iPhone_M_RepositionTransforms_top;
	public RectTransform[] iPhone_M_RepositionTransforms_bottom;
	#endregion PhoneDisplay

	public Transform Item_Parent;
	public Transform Item_Child;

	/// <summary>
	/// Scripts for the current chapter, in story order: index i holds story_id i + 1, and
	/// Unlock_Story relies on that.
	/// </summary>
	private List<Story_Item_UI> List_Items = new List<Story_Item_UI>();
	/// <summary>
	/// Toggled by OnClick_SortStoryItems and cleared on every rebuild.
	/// </summary>
	public bool IsSortedList;
	/// <summary>
	/// Reward ids waiting to be shown; ShowRewards drains SDs one per call and Voices all at once.
	/// </summary>
	private List<int> SDs = new List<int>();
	private List<int> Voices = new List<int>();
	/// <summary>
	/// Set on each unlock and read by the next Popup_Reward.
	/// </summary>
	private List<StoryRewardInfo> rewards;

	/// <summary>
	/// Title of the storyset row unlocked by the last story; it is shown after the other rewards,
	/// then cleared.
	/// </summary>
	private string availableSubChapterName;
	public GameObject Story_Loading;
	public Button Story_Switch;

	#region Handle
	public override void Handle_Regist(EventCommunicator communicator)
	{
		Debug.Log("Library_Panel_UI, Handle_Regist");
		communicator.Regist<Initialize_ChapterContents>(Handle);
		communicator.Regist<Select_Story>(Handle);
		communicator.Regist<Unlock_Story>(Handle);
		communicator.Regist<Buy_SubStory>(Handle);
		communicator.Regist<Popup_Reward>(Handle);
		communicator.Regist<ShowNoStory>(Handle);
		// Runs as a coroutine, so the category switch happens a frame after registration.
		StartCoroutine(Init());

		SmallFeature_Extensions.iPhone_X_Display(iPhone_M_RepositionTransforms_top, iPhone_M_RepositionTransforms_bottom);
		DataBox.PopUp_Add(true, OnClose);
	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
		communicator.UnRegist<Initialize_ChapterContents>(Handle);
		communicator.UnRegist<Select_Story>(Handle);
		communicator.UnRegist<Unlock_Story>(Handle);
		communicator.UnRegist<Buy_SubStory>(Handle);
		communicator.UnRegist<Popup_Reward>(Handle);
		communicator.UnRegist<ShowNoStory>(Handle);
	}

	/// <summary>
	/// Applies the static Type by simulating a click on the matching category button. It then
	/// resets Type to Main, so the next open defaults to Main unless Type is set again.
	/// </summary>
	IEnumerator Init()
	{
		yield return null;
		Debug.Log(Type);
		switch(Type)
		{
			case Story_Item_UI.Item_Type.Main:
				OnClick_SwitchStoryCategory(cat_Main);
				break;
			case Story_Item_UI.Item_Type.Sub:
				OnClick_SwitchStoryCategory(cat_Sub);
				break;
			case Story_Item_UI.Item_Type.Character:
				OnClick_SwitchStoryCategory(cat_Char);
				break;
		}

		Type = Story_Item_UI.Item_Type.Main;
	}

	public override void OnClick_Close()
	{
		DataBox.PopUp_Close(true);
	}
		
	/// <summary>
	/// Turns the loading overlay on; Reset_Contents schedules Reset_Contents_Delay to turn it off.
	/// </summary>
	private void Handle(Initialize_ChapterContents command)
	{
		Debug.Log("Initialize_ChapterContents " + command.chapter_id);
		Story_Loading.SetActive(true);
		Reset_Contents(command.chapter_id);
	}

	/// <summary>
	/// Cached so that Show_SelectStory can send it after the checks pass.
	/// </summary>
	DialogueManager_CL.Title Story_Title;
	Story_Item_UI.Item_Type Current_type = Story_Item_UI.Item_Type.Main;
	/// <summary>
	/// Static, so it can be set before the panel exists; only Init reads it.
	/// </summary>
	public static Story_Item_UI.Item_Type Type = Story_Item_UI.Item_Type.Main;
	/// <summary>
	/// The title is built first from Current_type. A locked story goes to Library_UI's unlock
	/// prompt. For chapters above 1000, the StoryBook open time is checked: while it is still in
	/// the future a DB text message is shown, otherwise the story starts.
	/// </summary>
	private void Handle(Select_Story command)
	{
		Story_Title = new DialogueManager_CL.Title(command.story_info, command.story_info.chapter_id, Current_type == Story_Item_UI.Item_Type.Main);
		if (UserInfo.Check_Story_Locked(command.story_info.chapter_id, command.story_info.story_id))
		{
			SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
			var cmd = new Library_UI.Ask_UnlockStory(command.story_info);
			ExecuteCommand_UI(cmd);
		}
		else
		{
			if(command.story_info.chapter_id > 1000){
				StoryBookWrap storyInfo = UserInfo.User_StoryBook.Find(x => x.Chapter == command.story_info.chapter_id);
				if(storyInfo.story_opentime > System.DateTime.Now){
					string body = DB.Get_DBText(138);
					DataBox.Message_NoneTitle(body, () => { });
				}else{
					Show_SelectStory();
				}
			}else{
				Show_SelectStory();
			}
		}
	}

	/// <summary>
	/// The null check covers a call made before any Select_Story.
	/// </summary>
	void Show_SelectStory()
	{
		if (Story_Title != null)
		{
			ExecuteCommand_CL(Story_Title);
		}
	}

	/// <summary>
	/// List_Items is indexed by story_id - 1. For example, unlocking story 3 clears the lock on
	/// List_Items[2] and reveals List_Items[3] (story 4) in its locked state. When the unlocked
	/// story is the last one, chapters up to 1000 ask the navigator to refresh instead.
	/// </summary>
	private void Handle(Unlock_Story command)
	{
		UserInfo.UnLock_Story(command.chapter_id, command.story_id);
		List_Items[command.story_id - 1].Locked(false);

		if (command.story_id < List_Items.Count)
		{
			List_Items[command.story_id].Show();
			List_Items[command.story_id].Locked(true);
		}
		else
		{
			if (command.chapter_id <= 1000)
			{
				var cmd = new Library_Navigator_Ui.Refresh(command.chapter_id);
				ExecuteCommand_UI(cmd);
			}
		}

		// Cached for the next Popup_Reward.
		rewards = DB.Get_StoryRewardInfos(command.chapter_id, command.story_id);

		// Looks for a storyset row whose unlock condition is this chapter and story. Only the
		// first row's title is kept, and the cursor is released whether or not a row was found.
		string SelSubChapterSql = string.Format(@"select * from storyset where unlock_chapter_id = {0} and unlock_story_id = {1}", 
													command.chapter_id, command.story_id);
		Debug.Log(SelSubChapterSql);
		SQLiteQuery cursor = DBManager.Instance.GET_data(SelSubChapterSql);
		if(cursor.Step()){
			availableSubChapterName = cursor.GetString("title");
		}
		cursor.Release();
	}

	/// <summary>
	/// Reward types other than SD and voice are ignored. Ids are appended, so the lists keep
	/// growing until ShowRewards drains them.
	/// </summary>
	private void Handle(Popup_Reward command)
	{
		// 보상 나누기
		if (rewards != null)
		{
			foreach (StoryRewardInfo item in rewards)
			{
				switch (item.type)
				{
					case StoryRewardInfo.Type.SD_CHARACTER:
						SDs.Add(item.id);
						break;

					case StoryRewardInfo.Type.VOICE:
						Voices.Add(item.id);
						break;

					default:
						break;
				}
			}
		}

		ShowRewards();
	}

	/// <summary>
	/// Each call shows one step, and that dialog's callback calls ShowRewards again. An SD step
	/// shows the first id, removes it and returns without clearing anything. The voice step lists
	/// all voices in one box, and its callback clears Voices. The sub-chapter notice runs only when
	/// neither list has entries.
	/// </summary>
	void ShowRewards()
	{
		Debug.Log("ShowRewards SDs.Count " + SDs.Count);
		Debug.Log("ShowRewards Voices.Count " + Voices.Count);
		Debug.Log("ShowRewards availableSubChapterName " + availableSubChapterName);

		//표시
		if (SDs.Count > 0)
		{
			Debug.Log("SDs " + SDs[0]);
			StartCoroutine(WaitNextFrame(SDs[0]));
			SDs.RemoveAt(0);
			return;
		}
		else if (Voices.Count > 0)
		{
			StringBuilder sb = new StringBuilder();
			string body = null;

			foreach (int item in Voices)
			{
				Debug.Log("Voices " + item);
				body = string.Format("[{0}]", DB.GetVoiceName(item));
				sb.Append(body);

				// Separates entries with newlines; ids 5 and 7 give "[name of 5]\n[name of 7]".
				if (Voices.IndexOf(item) < Voices.Count - 1)
				{
					sb.Append("\n");
				}
			}

			GameObject uiprefab = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.VoiceGet);
			Custom_MessageBox msg = uiprefab.GetComponent<Custom_MessageBox>();
			msg.Setting(string.Empty, sb.ToString(), () =>
			{
				Utils.Tutorial.RefreshTutorial();
				Voices.Clear();
				ShowRewards();
			});
		}else if(!string.IsNullOrEmpty(availableSubChapterName)){
			StartCoroutine(WaitNextFrame());
		}

		// Reached only when no SD was left. Clearing rewards here also means a repeated
		// Popup_Reward adds nothing.
		SDs.Clear();
		if(rewards != null){
			rewards.Clear();
		}
	}

	/// <summary>
	/// Shows the sub-chapter notice a frame later, then clears the title so the notice appears only
	/// once.
	/// </summary>
	IEnumerator WaitNextFrame(){
		yield return null;
		DataBox.Message_NoneTitle(string.Format(DB.Get_DBText(273), availableSubChapterName));
		availableSubChapterName = null;
	}

	/// <summary>
	/// Waits a frame, creates the SplendidNotice prefab, and waits another frame before sending
	/// SetContents. The command carries an SD_CHARACTER reward with count 1, and its callback
	/// continues the ShowRewards chain.
	/// </summary>
	IEnumerator WaitNextFrame(int uid)
	{
		yield return null;
		GameObject obj = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.SplendidNotice);
		yield return null;

		RewardItem item = new RewardItem(RewardTypes.SD_CHARACTER, uid, 1);
		SplendidNotice_UI.SetContents sdcommand = new SplendidNotice_UI.SetContents(item, true, 0, () =>
		{
			ShowRewards();
		},false);
		DataBox.Excute_ExternalEventCommand_UI(sdcommand);
	}

	/// <summary>
	/// Loads the chapter's info and asks Library_UI to confirm the purchase.
	/// </summary>
	private void Handle(Buy_SubStory command)
	{
		DB.Chapter_Info info = DB.Get_ChapterInfo(command.chapter_id);
		var cmd = new Library_UI.Ask_BuySubStory(info);
		ExecuteCommand_UI(cmd);
	}

	private void Handle(ShowNoStory command)
	{
		NoStory.SetActive(true);
		foreach (Story_Item_UI item in List_Items)
		{
			item.Hide();
		}
	}
	#endregion Handle
	/// <summary>
	/// Plays the click sound and loads the lobby scene.
	/// </summary>
	public void OnClose()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
	}

	/// <summary>
	/// Sets every child under Item_Parent to half scale and its idle state.
	/// </summary>
	private void Initialize_Contents()
	{
		for (int i = 0; i < Item_Parent.childCount; i++)
		{
			Transform item = Item_Parent.GetChild(i);
			item.localScale = Vector3.one * 0.5f;
			Story_Item_UI script = item.GetComponent<Story_Item_UI>();
			script.Set_Idle();
		}
	}

	public GameObject NoStory;
	/// <summary>
	/// Item objects are pooled under Item_Parent. Earlier items are moved to the end and hidden,
	/// new instances are added at the front until enough children exist, and the first infos.Count
	/// children are set up for this chapter.
	/// </summary>
	public void Reset_Contents(int chapter_id)
	{
		IsSortedList = false;
		NoStory.SetActive(false);
		List<Vector2> random_positions = new List<Vector2>();
		List<DB.Story_Info> infos = DB.Get_StoryInfos(Current_type, chapter_id);
		Random_position(ref random_positions, infos.Count);

		// Counts the earlier items so the pool grows to earlier + new. For example, with 3 earlier
		// items and 4 stories, it grows to at least 7 children.
		int fixed_index = List_Items.Count;
		foreach (Story_Item_UI item in List_Items)
		{
			item.transform.SetSiblingIndex(Item_Parent.childCount - 1);
			item.Hide();
		}

		List_Items.Clear();

		while (Item_Parent.childCount < fixed_index + infos.Count)
		{
			Transform item = SmallFeature_Extensions.Instantiate_To(Item_Child, Item_Parent);
			item.transform.parent = Item_Parent;
			// New instances go to index 0, so the setup loop below uses them first. Each is named
			// after the child count at that moment.
			item.transform.SetSiblingIndex(0);
			item.gameObject.name = Item_Parent.childCount.ToString();
		}

		int index;


		for (index = 0; index < infos.Count; index++)
		{
			Story_Item_UI script = Item_Parent.GetChild(index).GetComponent<Story_Item_UI>();
			script.Initialize(infos[index], Current_type, random_positions[index]);

			if(chapter_id <= 1000){
				// Chapters up to 1000 use zero-based index here. With User_Story_UnlockStory set
				// to 2 in the unlock chapter, the third story is shown locked, and
				// Check_Story_Locked gets index + 1 as the story id.
				if (UserInfo.User_Story_UnlockChapter == chapter_id && UserInfo.User_Story_UnlockStory == index) //Unlock but not open
				{
					script.Show();
					script.Locked(true);
				}
				else if (UserInfo.Check_Story_Locked(chapter_id, index + 1)) //Locked
				{
					script.Back();
					script.Locked(false);
				}
				else //Open
				{
					script.Show();
					script.Locked(false);
				}
			}else{//추가스토리 오픈 시간 비교
				// For example, OpenStoryId 3 with a future open time shows index 2 locked, indices
				// 0–1 open and the rest face-down. If that time has passed, index 3 is shown
				// locked and indices 0–2 are open.
				StoryBookWrap story = UserInfo.User_StoryBook.Find(x => x.Chapter == chapter_id);

				if(story != null){
					if(story.OpenStoryId == (index + 1) && story.story_opentime > System.DateTime.Now){//구매 후 쿨타임 중
						script.Show();
						script.Locked(true);
					}else if(story.OpenStoryId == index && story.story_opentime <= System.DateTime.Now){//쿨타임 끝난 상태(카운트 다운 출력 안 됨)
						script.Show();
						script.Locked(true);
					}else if(story.OpenStoryId > index){//오픈한 스토리
						script.Show();
						script.Locked(false);
					}else{//오픈 전 스토리
						script.Back();
						script.Locked(false);
					}
				}else{
					// Without a StoryBook entry, only the first story is shown, and it is locked.
					if(index == 0){
						script.Show();
						script.Locked(true);
					}else{//오픈 전 스토리
						script.Back();
						script.Locked(false);
					}
				}
			}

			List_Items.Add(script);
		}

		// Every item except the last gets its successor passed to StartCountDown.
		for(int i = 0 ; i < List_Items.Count ; i++){
			Story_Item_UI currentItem = List_Items[i];

			if(i < List_Items.Count - 1){
				currentItem.StartCountDown(List_Items[i+1]);
			}
		}

		// Hides every child past infos.Count, which covers the earlier items and any surplus in
		// the pool.
		for (int i = infos.Count; i < Item_Parent.childCount; i++)
		{
			Story_Item_UI script = Item_Parent.GetChild(i).GetComponent<Story_Item_UI>();
			script.Hide();
		}

		// Invoke finds the method by name, so renaming Reset_Contents_Delay silently stops the
		// overlay from hiding.
		Invoke("Reset_Contents_Delay", Const.Default_Animation_Time);
	}

	public void Reset_Contents_Delay()
	{
		Story_Loading.SetActive(false);
	}

	/// <summary>
	/// Reads the chapter and story ids from the "c" and "s" Text children; int.Parse throws on
	/// non-numeric text. The type comes from the chapter range: up to 1000 gives 1, up to 2000
	/// gives 2, else 3, so chapter 1500 gives 2. The title is sent with no lock check.
	/// </summary>
	public void OnClick_Show(GameObject parent)
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		int chapter_id = int.Parse(parent.transform.Find("c").GetComponent<Text>().text);
		int id = int.Parse(parent.transform.Find("s").GetComponent<Text>().text);
		Story_Item_UI.Item_Type type = (Story_Item_UI.Item_Type)(chapter_id <= 1000 ? 1 : chapter_id <= 2000 ? 2 : 3);
		DB.Story_Info info = DB.Get_StoryInfos(type, chapter_id).Find(x => x.story_id == id);
		DialogueManager_CL.Title c = new DialogueManager_CL.Title(info, info.chapter_id, type == Story_Item_UI.Item_Type.Main);
		ExecuteCommand_CL(c);
	}
	/// <summary>
	/// Lays the items out in one column at x = 0, going up from -height/2 in random steps of
	/// 100–120. With height 600 and step 110, this gives -300, -190, -80.
	/// </summary>
	private List<Vector2> Sorting_Position(int count)
	{
		List<Vector2> list = new List<Vector2>();

		Vector2 sizedata = Item_Parent.GetComponent<RectTransform>().sizeDelta;
		float height_half = sizedata.y * 0.5f;

		float offset = Random.Range(100f, 120f);

		for (int i = 0; i < count; i++)
		{
			list.Add(new Vector2(0, (i * offset) - height_half));
		}

		return list;
	}

	/// <summary>
	/// Scatters the items over a 259.5 × 350 scale (432.5 × 0.6 and 700 × 0.5). Each item raises y
	/// by 0.8–1.1 × offsetY. Every third item (i % 3 == 0) takes x in 0–0.4, and the others take
	/// 0.5–1. Quad starts at random and advances per item, so successive items rotate through the
	/// four sign quadrants.
	/// </summary>
	private void Random_position(ref List<Vector2> list, int count)
	{
		list.Clear();
		Vector2 sizedata = new Vector2(432.5f, 700f);
		sizedata.x *= 0.6f;
		sizedata.y *= 0.5f;

		float posX;
		float posY;

		float offsetX = (1f / count);
		float offsetY = (1f / count);

		// With count 4, the offset becomes 0.25 × 0.75 = 0.1875. Each step is then 0.15–0.206, so
		// the fourth item ends near y 0.6–0.83, which is about 210–289 units.
		if (count <= 10)
		{
			offsetX *= 1f - (1f / count);
			offsetY *= 1f - (1f / count);
		}

		int Quad = Random.Range(0, 4);
		Vector2 randPos = Vector2.zero;

		for (int i = 0; i < count; i++)
		{
			randPos.x = (i % 3 != 0) ? Random.Range(0.5f, 1f) : Random.Range(0f, 0.4f);
			randPos.y += Random.Range(offsetY * 0.8f, offsetY * 1.1f);

			Vector2 randPos_Quad;

			switch (Quad % 4)
			{
				case 0:
					randPos_Quad = new Vector2(randPos.x, randPos.y);
					break;
				case 1:
					randPos_Quad = new Vector2(randPos.x, randPos.y * -1);
					break;
				case 2:
					randPos_Quad = new Vector2(randPos.x * -1, randPos.y * -1);
					break;
				default:
					randPos_Quad = new Vector2(randPos.x * -1, randPos.y);
					break;
			}

			Quad++;

			posX = randPos_Quad.x;
			posY = randPos_Quad.y;

			posX *= sizedata.x;
			posY *= sizedata.y;

			list.Add(new Vector2(posX, posY));
		}
	}

	public GameObject cat_Main;
	public GameObject cat_Sub;
	public GameObject cat_Char;
	public FadeInOut Fade_StoryMain;
	public FadeInOut Fade_StorySub;

	public Animator Book;
	public Animator BG;

	/// <summary>
	/// The category comes from btn's sibling index: 0 main, 1 sub, 2 character. Every sibling needs
	/// both a Button_Category and an Animator, because each one is toggled and triggered. The sub
	/// and character tabs turn NoStory on. Each case sends the navigator a Category command.
	/// </summary>
	public void OnClick_SwitchStoryCategory(GameObject btn)
	{
		foreach (Transform item in btn.transform.parent)
		{
			item.GetComponent<Button_Category>().OnOff(item.gameObject.Equals(btn));
		}

		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

		for (int i = 0; i < btn.transform.parent.childCount; i++)
		{
			Transform item = btn.transform.parent.GetChild(i);
			item.GetComponent<Animator>().SetTrigger(item.gameObject.Equals(btn) ? "on" : "off");
		}

		int sibling = btn.transform.GetSiblingIndex();

		foreach (Story_Item_UI item in List_Items)
		{
			item.Hide();
		}

		switch (sibling)
		{
			case 0:
				NoStory.SetActive(false);
				Book.SetTrigger("main");
				BG.SetTrigger("main");
				Current_type = Story_Item_UI.Item_Type.Main;
				var cmd0 = new Library_Navigator_Ui.Category(Story_Item_UI.Item_Type.Main);
				ExecuteCommand_UI(cmd0);
				break;

			case 1:
				NoStory.SetActive(true);
				Book.SetTrigger("sub");
				BG.SetTrigger("sub");
				Current_type = Story_Item_UI.Item_Type.Sub;
				foreach (Story_Item_UI item in List_Items)
				{
					item.Hide();
				}

				var cmd1 = new Library_Navigator_Ui.Category(Story_Item_UI.Item_Type.Sub);
				ExecuteCommand_UI(cmd1);
				break;
			case 2:
				NoStory.SetActive(true);
				Book.SetTrigger("character");
				BG.SetTrigger("character");
				Current_type = Story_Item_UI.Item_Type.Character;
				foreach (Story_Item_UI item in List_Items)
				{
					item.Hide();
				}
				var cmd2 = new Library_Navigator_Ui.Category(Story_Item_UI.Item_Type.Character);
				ExecuteCommand_UI(cmd2);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Toggles between the scattered layout and a two-column sorted layout. Unsorting returns the
	/// current type's items to their start positions. Sorting reverses those items and moves them
	/// into columns at x = 110 and x = -110.
	/// </summary>
	public void OnClick_SortStoryItems()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		Story_Loading.SetActive(true);
		foreach (Story_Item_UI item in List_Items)
		{
			if (IsSortedList)
			{
				item.Down();
			}
			else
			{
				item.Right();
			}
		}

		if (IsSortedList)
		{
			if (Current_type == Story_Item_UI.Item_Type.Main)
			{
				foreach (Story_Item_UI item in List_Items.FindAll(x => x.IsType == Story_Item_UI.Item_Type.Main))
				{
					item.Return_StartPosition();
				}
			}
			else if (Current_type == Story_Item_UI.Item_Type.Sub)
			{
				foreach (Story_Item_UI item in List_Items.FindAll(x => x.IsType == Story_Item_UI.Item_Type.Sub))
				{
					item.Return_StartPosition();
				}
			}
			else if (Current_type == Story_Item_UI.Item_Type.Character)
			{
				foreach (Story_Item_UI item in List_Items.FindAll(x => x.IsType == Story_Item_UI.Item_Type.Character))
				{
					item.Return_StartPosition();
				}
			}

			IsSortedList = false;
		}
		else
		{
			List<Story_Item_UI> items = null;

			if (Current_type == Story_Item_UI.Item_Type.Main)
			{
				items = List_Items.FindAll(x => x.IsType == Story_Item_UI.Item_Type.Main);
			}
			else if (Current_type == Story_Item_UI.Item_Type.Sub)
			{
				items = List_Items.FindAll(x => x.IsType == Story_Item_UI.Item_Type.Sub);
			}
			else if (Current_type == Story_Item_UI.Item_Type.Character)
			{
				items = List_Items.FindAll(x => x.IsType == Story_Item_UI.Item_Type.Character);
			}

			items.Reverse();

			// With 6 items and height 70, half is 3 × 70 × 0.5 = 105. Indices 0–2 go to x = 110 at
			// y -105, -35, 35, and indices 3–5 go to x = -110 at the same heights. With 5 items,
			// the right column gets 3 and the left column sits half a step higher.
			float height = Random.Range(65f, 80f);
			float half = (items.Count * 0.5f) * height * 0.5f;

			for (int i = 0; i < items.Count; i++)
			{
				Vector2 end_v2 = new Vector2((i < items.Count * 0.5f) ? 110 : -110, 0);
				end_v2.y = ((i % (items.Count * 0.5f)) * height) - half;
				items[i].Move_SetPosition(end_v2);
			}

			IsSortedList = true;
		}

		// Hides the loading overlay once the move animation time has passed.
		Invoke("Reset_Contents_Delay", Const.Default_Animation_Time);
	}
}
