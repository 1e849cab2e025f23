/*
 * Runs a library screen's chapter navigator, which has three rows of selectable items: main
 * chapters, sub chapters and characters. Handle_Regist builds the rows from database queries and
 * subscribes to Refresh and Category commands and to observer property changes; Handle_Dispose
 * removes those subscriptions. currentType picks the active row and currentIndex the selected
 * sibling in it. Selections go through OnClick_Reset_Chapter, which sets the title, highlights the
 * item and either asks the panel for contents or opens a purchase or unlock popup.
 * Reset_MoveButton then fires a Middle animator trigger that matches the selected position.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using MiveVel.Observer;

public class Library_Navigator_Ui : UI_Component_Base
{
	/// <summary>
	/// Carries a chapter id, but only the Sub branch of its handler reads it, to find the Nav_Sub
	/// child with that name.
	/// </summary>
	public class Refresh : EventCommandObject<Refresh>
	{
		public int chapter;
		public Refresh (int chapter) => this.chapter = chapter;
	}

	public class Category : EventCommandObject<Category>
	{
		public Story_Item_UI.Item_Type type;
		public Category (Story_Item_UI.Item_Type type) => this.type = type;
	}
	
	public Transform Nav_Main, Nav_Sub, Nav_Char;
	public Animator Middle;

	/// <summary>
	/// Sibling index of the selected item in the active row; the move buttons step one away from
	/// it.
	/// </summary>
	int currentIndex;
	Story_Item_UI.Item_Type currentType = Story_Item_UI.Item_Type.Main;

	public Text Title, Label_Key;
	//===============================================================================
	//----------------Initialize-----------------	
	//===============================================================================
	public override void Handle_Regist (EventCommunicator communicator)
	{
		// The rows must exist before any command arrives, because the handlers look up children by
		// position or by name.
		Initialize_ChapterNavigator();
		
		communicator.Regist<Refresh>(Handle);
		communicator.Regist<Category>(Handle);
		ObserverManager.instance.PropertyChanged += Menus_ValueChanged;

		// Sets the key once here; later changes come through Menus_ValueChanged.
		Label_Key.text = UserInfo.Consumer_Key.ToString();
	}

	public override void Handle_Dispose (EventCommunicator communicator)
	{
		communicator.UnRegist<Refresh>(Handle);
		communicator.UnRegist<Category>(Handle);
		ObserverManager.instance.PropertyChanged -= Menus_ValueChanged;
	}

	public void Menus_ValueChanged(object sender, PropertyChangedEventArgs e)
	{
		var Obj_key = e.PropertyName;
		// Enum.Parse throws if the property name is not a StaticID member, and only CONSUMER_KEY
		// changes anything.
		StaticID eventID = (StaticID)Enum.Parse(typeof(StaticID), e.PropertyName);

  		switch (eventID)
        {
			case StaticID.CONSUMER_KEY:
				Label_Key.text = UserInfo.Consumer_Key.ToString();
			break;
			
			default:
			break;
		}	   
	}
	//===============================================================================

	void Handle (Refresh command)
	{
		Debug.Log("Handle Refresh");
		var value = 0;

		switch (currentType)
		{
			case Story_Item_UI.Item_Type.Main :
				var chapters = DB.Get_ChapterIds(Story_Item_UI.Item_Type.Main);

				// 아이템 상태
				for (int i = 0; i < chapters.Count; i++)
				{
					// Chapter i+1 counts as unlocked when it is at most User_Story_UnlockChapter.
					// For example, with unlock chapter 3, children 0 to 2 stay open and child 3
					// onward shows Lock.
					var child = Nav_Main.GetChild(i);

					// Lock 유무
					child.GetComponent<SimpleData>().Bool = (i + 1) <= UserInfo.User_Story_UnlockChapter;
					
					// 사이즈
					child.GetChild(0).localScale = Vector3.one * ((i + 1) <= UserInfo.User_Story_UnlockChapter ? .5f : 0f);
					child.Find("Lock").gameObject.SetActive((i + 1) > UserInfo.User_Story_UnlockChapter);
					child.Find("scale").gameObject.SetActive((i + 1) <= UserInfo.User_Story_UnlockChapter);
					child.Find("Bitmap_story_number").GetComponent<Custom_BitmapNumber>().Set_Number(i + 1);
				}

				// The last unlocked chapter becomes the selection: unlock chapter 3 gives index 2.
				var count = UserInfo.User_Story_UnlockChapter - 1;
				currentIndex = count;
				Reset_Chapter_Number(count);

				Title.text = DB.Get_ChapterInfo(UserInfo.User_Story_UnlockChapter).title;
				
				// The panel's contents are requested here only when User_Story_UnlockStory is
				// zero.
				if (UserInfo.User_Story_UnlockStory == 0) {
					value = Nav_Main.GetChild(count).GetComponent<SimpleData>().Int;
					var initialize_command = new Library_Panel_UI.Initialize_ChapterContents(value);
					ExecuteCommand_UI(initialize_command);
				}
			break;

			case Story_Item_UI.Item_Type.Sub :
				// Finds the item by name, since sub items are named after their chapter ids.
				var index = Nav_Sub.Find(command.chapter.ToString()).GetSiblingIndex();
				Reset_Chapter_Number(index);
				
				value = Nav_Sub.GetChild(index).GetComponent<SimpleData>().Int;
				var ic_command = new Library_Panel_UI.Initialize_ChapterContents(value);
				ExecuteCommand_UI(ic_command);
			break;
		}
	}

	void Handle (Category command)
	{
		currentType = command.type;

		// Exactly one of the three rows stays visible.
		Nav_Main.gameObject.SetActive(currentType == Story_Item_UI.Item_Type.Main);
		Nav_Sub.gameObject.SetActive(currentType == Story_Item_UI.Item_Type.Sub);
		Nav_Char.gameObject.SetActive(currentType == Story_Item_UI.Item_Type.Character);

		switch (command.type)
		{
			case Story_Item_UI.Item_Type.Main :
				var name = Const.GameSetting_Key.Max_MainStory_Chapter.GetDescription();
				int max_chapter = Int32.Parse(DB.Get_DBSetting(name));

				// Once the last story of the last main chapter is reached, the selection returns
				// to the first chapter. Otherwise the highest unlocked chapter is selected.
				if(UserInfo.User_Story_UnlockChapter == max_chapter && UserInfo.User_Story_UnlockStory == DB.Get_StoryMaxId(max_chapter, true)){
					OnClick_Reset_Chapter(Nav_Main.GetChild(0));	
				}
				else{
					OnClick_Reset_Chapter(Nav_Main.GetChild(UserInfo.User_Story_UnlockChapter - 1));		
				}
			break;

			case Story_Item_UI.Item_Type.Sub :
				string subKey = "sub_story_selected_category";
				// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means no saved choice and
				// the first sub item is used.
				var selected = PlayerPrefs.GetInt(subKey);
				
				if (selected == 0)
					OnClick_Reset_Chapter(Nav_Sub.GetChild(0));
				else
					OnClick_Reset_Chapter(Nav_Sub.Find(selected.ToString()));
			break;

			case Story_Item_UI.Item_Type.Character :
				string charKey = "charater_story_selected_category";
				var select = PlayerPrefs.GetInt(charKey);

				var def = 0;
				
				// A saved value of 1 or less counts as unset. The representative character is used
				// if its id is above 1; otherwise it is the first enabled uid from 2 to 99. If
				// none is found, def stays 0 and nothing is selected.
				if (select <= 1)
				{
					if (Int32.Parse(UserInfo.User_RepCharacter) > 1)
					{
						def = Int32.Parse(UserInfo.User_RepCharacter);
					}
					else
					{
						for (int i = 2; i < 100; i++) { if (UserInfo.User_Characters.IsEnable(i)) { def = i; break; } }
					}
				}
				else
				{
					def = select;
				}
				
				Debug.Log(select);
				if (def > 0) OnClick_Reset_Chapter(Nav_Char.Find(def.ToString()));			
			break;
		}

		// The arrows are refreshed after the new selection.
		Reset_MoveButton();
	}

	void Initialize_ChapterNavigator()
	{
		Debug.Log("Initialize_ChapterNavigator");
		var chapters = DB.Get_ChapterIds(Story_Item_UI.Item_Type.Main);

		for (int i = 0; i < chapters.Count; i++)
		{
			// Clones the first child into the row while i+1 is below the count, so the row ends
			// with one child per chapter. For example, 5 chapters give 4 clones plus the template.
			if(i+1 < chapters.Count)
				Nav_Main.GetChild(0).Instantiate_To(Nav_Main);


			var item = Nav_Main.GetChild(i);
			item.gameObject.GetComponent<SimpleData>().Int = chapters[i];
			item.gameObject.GetComponent<SimpleData>().Bool = (i + 1) <= UserInfo.User_Story_UnlockChapter;
			item.Find("Lock").gameObject.SetActive((i + 1) > UserInfo.User_Story_UnlockChapter);
			item.Find("scale").gameObject.SetActive((i + 1) <= UserInfo.User_Story_UnlockChapter);

			item.Find("Bitmap_story_number").GetComponent<Custom_BitmapNumber>().Set_Number(i + 1);
			item.Find("Bitmap_story_number").gameObject.SetActive(false);

			// Two-digit chapter numbers are shifted 6 units left.
			if (i + 1 >= 10) item.Find("Bitmap_story_number").localPosition = new Vector2(-6, 0);
		}

		var SubChapters = DB.Get_ChapterIds(Story_Item_UI.Item_Type.Sub);

		for (int i = 0; i < SubChapters.Count; i++)
		{
			if(i+1 < SubChapters.Count)
				Nav_Sub.GetChild(0).Instantiate_To(Nav_Sub);

			var item = Nav_Sub.GetChild(i);
			item.gameObject.GetComponent<SimpleData>().Int = SubChapters[i];
			// The chapter-id name lets Find(id) locate this item in the Refresh and Category
			// handlers.
			item.gameObject.name = SubChapters[i].ToString();
			item.Find("Bitmap_story_number").GetComponent<Custom_BitmapNumber>().Set_Number(i + 1);
			item.Find("Bitmap_story_number").gameObject.SetActive(false);

			Debug.Log(i + 1);
		}

		var count = 0;
		// Adds one character item per row that has a reward sub chapter. Its Int holds that sub
		// chapter id and its name holds the character uid.
		var query = $"select * from character_list where reward_sub_chapter_id > 0";
		var data = DBManager.Instance.GET_data(query);

		while (data.Step())
		{
			count++;
			int reward_sub_chapter_id 	= data.GetInteger("reward_sub_chapter_id");

			// Existing children are reused; a clone is made only when the count passes the child
			// count.
			if(Nav_Char.childCount < count)
				Nav_Char.GetChild(0).Instantiate_To(Nav_Char);

			var item = Nav_Char.GetChild(count - 1);
			item.gameObject.SetActive(true);
			item.gameObject.GetComponent<SimpleData>().Int	= reward_sub_chapter_id;
			item.gameObject.name							= data.GetInteger("uid").ToString();

			var icon_name_select 	= data.GetString("icon_name_select");
			var icon_name_deselect 	= data.GetString("icon_name_deselect");
			item.GetChild(0).GetComponent<Image>().sprite = Utils.SpriteAtlas.GetSprite("Album", icon_name_deselect);
			item.GetChild(1).GetComponent<Image>().sprite = Utils.SpriteAtlas.GetSprite("Album", icon_name_select);
		}
		// Releases the query result once all rows have been read.
		data.Release();

		Reset_MoveButton();
	}

	void Reset_MoveButton()
	{
		// Highest index the right arrow may reach in the active row.
		var lastIndex = 0;

		switch (currentType)
		{
			case Story_Item_UI.Item_Type.Main :
				// In Main, this keeps the highest index whose Button is interactable.
				for (int i = 0; i < Nav_Main.childCount; i++)
				{
					var item = Nav_Main.GetChild(i);
					if(item.GetComponent<Button>().interactable)
						lastIndex = i;
				}
			break;

			case Story_Item_UI.Item_Type.Sub :
				lastIndex = Nav_Sub.childCount - 1;
			break;

			case Story_Item_UI.Item_Type.Character :
				lastIndex = Nav_Char.childCount - 1;
			break;
		}
		
		// Picks the trigger: "none" when lastIndex is 0, "right" at index 0, "left" at lastIndex,
		// and "both" otherwise. For example, with five sub items and currentIndex 2, it gives
		// "both".
		if (lastIndex == 0)
		{
			Middle.SetTrigger("none");
		}
		else
		{
			if (currentIndex == 0)
				Middle.SetTrigger("right");
			else if (currentIndex == lastIndex)
				Middle.SetTrigger("left");
			else
				Middle.SetTrigger("both");
		}
	}

	void Reset_Chapter_Number(int index)
	{
		Debug.Log("Reset_Chapter_Number");
		switch (currentType)
		{
			case Story_Item_UI.Item_Type.Main :
			case Story_Item_UI.Item_Type.Sub :
				// Shrinks every item to half scale and hides its number, then restores the
				// selected item to full scale and shows its number.
				var AllChapter = currentType == Story_Item_UI.Item_Type.Main ? Nav_Main : Nav_Sub;
				foreach (Transform child in AllChapter)
				{
					child.GetChild(0).localScale = Vector3.one * .5f;
					child.Find("Bitmap_story_number").gameObject.SetActive(false);
				}

				var selectedChapter = currentType == Story_Item_UI.Item_Type.Main ? Nav_Main : Nav_Sub;
				var SelectedChildDataObj = selectedChapter.GetChild(index);
				Debug.Log(SelectedChildDataObj.gameObject.name);
				SelectedChildDataObj.GetChild(0).localScale = Vector3.one;
				SelectedChildDataObj.Find("Bitmap_story_number").gameObject.SetActive(true);
			break;
			
			case Story_Item_UI.Item_Type.Character :
				// Character items are highlighted with animator triggers instead of scale.
				var selectedObj = Nav_Char.GetChild(index);

				foreach (Transform child in Nav_Char)
				{
					if(child!=selectedObj)
						child.GetComponent<Animator>().SetTrigger("deselect");
				}

				selectedObj.GetComponent<Animator>().SetTrigger("select");
			break;
		}

		Reset_MoveButton();
	}



	public void OnClick_Reset_Chapter (Transform trs)
	{
		Debug.Log("OnClick_Reset_Chapter");
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

		// The item's Int holds the chapter id used for the title, lock checks and contents.
		var content = trs.GetComponent<SimpleData>().Int;


		if (currentType == Story_Item_UI.Item_Type.Sub)
		{
			string subKey = "sub_story_selected_category";
			// Saves the item name, which is a chapter id for sub items and a uid for character
			// items; Handle(Category) reads it back.
			PlayerPrefs.SetInt(subKey, Int32.Parse(trs.name));
		}
		else if (currentType == Story_Item_UI.Item_Type.Character)
		{
			string charKey = "charater_story_selected_category";
			PlayerPrefs.SetInt(charKey, Int32.Parse(trs.name));
		}
		else
		{
			// A locked main chapter shows text 259 formatted with content - 1 and returns before
			// the title or selection changes.
			if (!trs.GetComponent<SimpleData>().Bool)
				{
					DataBox.Message_NoneTitle(string.Format(DB.Get_DBText(259), content - 1));
					return;
				}
		}

		Title.text = DB.Get_ChapterInfo(content).title;
		currentIndex = trs.GetSiblingIndex();
		Reset_Chapter_Number(currentIndex);

		// For a chapter that is still locked, opens a purchase popup whose confirm action sends
		// BuySubStory with Handledelegate_BuySubStory as the callback. The panel shows no story
		// meanwhile.
		if(UserInfo.Check_Chapter_Locked(content)){
			var info = DB.Get_ChapterInfo(content);
			BuyStory_UI Buystory_ui = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.BuyStory).GetComponent<BuyStory_UI>();
			Buystory_ui.SetContents(content, ()=>{
				var command = new Bridge_LibraryData.BuySubStory(Handledelegate_BuySubStory, info);
				ExecuteCommand_CL(command);
			});

			var show_command = new Library_Panel_UI.ShowNoStory();
			ExecuteCommand_UI(show_command);
		}
		else{
			// Ids above 2000 are matched to a character through reward_sub_chapter_id. chara stays
			// 0 when no row matches, and a character that is not enabled gets the unlock popup
			// instead of contents.
			if(content > 2000){
				int chara = 0;
				var query = $"select * from character_list where reward_sub_chapter_id = {content}";
				var data = DBManager.Instance.GET_data(query);

				if (data.Step())
				{
					chara = data.GetInteger("uid");
				}
				data.Release();

				if (!UserInfo.User_Characters.IsEnable(chara))
				{
					OpenCharStory_UI OpenCharStory_UI = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.OpenCharStory).GetComponent<OpenCharStory_UI>();
					OpenCharStory_UI.SetContents(chara);

					var show_command = new Library_Panel_UI.ShowNoStory();
					ExecuteCommand_UI(show_command);

					return;
				}
			}

			var command = new Library_Panel_UI.Initialize_ChapterContents(content);
			ExecuteCommand_UI(command);
		}
	}

	public void OnClick_MoveButton(bool left)
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		Transform trs = null;
		// Picks the row for the active type; the chosen neighbour then goes through the same path
		// as a click.
		switch (currentType)
		{
			case Story_Item_UI.Item_Type.Main :
				trs = Nav_Main;
				break;

			case Story_Item_UI.Item_Type.Sub :
				trs = Nav_Sub;
				break;

			case Story_Item_UI.Item_Type.Character :
				trs = Nav_Char;
			break;
		}
		
		if (left)
		{
			// GetChild(currentIndex - 1) on the active row; the neighbour goes through
			// OnClick_Reset_Chapter like a click.
			OnClick_Reset_Chapter(trs.GetChild(currentIndex - 1));
		}
		else
		{
			OnClick_Reset_Chapter(trs.GetChild(currentIndex + 1));
		}
	}

	void Handledelegate_BuySubStory(bool IsSuccess, int result)
	{
		if(IsSuccess){
			// After a successful purchase, the returned chapter id goes back in as a Refresh
			// command, so the Sub case reselects the item with that name.
			Refresh data = new Refresh(result);
			ExecuteCommand_UI(data);
		}
	}
	
	public override void OnClick_Close ()
	{
	}
}
