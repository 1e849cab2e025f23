/*
 * Drives story dialogue playback. A Title command stores the chapter, story and main flag and
 * shows the title UI; after that, Show and ShowIllust look up that story's entry point and
 * illustration. Load fetches a block of dialogue rows, and Play walks them with a shared
 * enumerator, sending each stop to Dialogue_UI. Next continues the block, follows the last row's
 * goTo into another block, or sends Finish. An illustration is shown only on its first eligible
 * visit, and that visit is recorded in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using OwlLibForUnity.EventUtil;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine.UI;

public class DialogueManager_CL : CL_Component_Base
{

	public class Title : EventCommandObject<Title> {
		public DB.Story_Info story_info;
		public int chapter_id;
		public bool IsMain;
		public Title(DB.Story_Info story_info, int chapter_id, bool IsMain) {
			this.story_info = story_info;
			this.chapter_id = chapter_id;
			this.IsMain = IsMain;
		}
	}
	public class Show : EventCommandObject<Show> { }
	public class Goto : EventCommandObject<Goto> {
		public int group, key;
		public Goto(int group, int key) {
			this.group = group;
			this.key = key;
		}
	}
	public class Next : EventCommandObject<Next> { }

	public class ShowIllust : EventCommandObject<ShowIllust> { }

	public override void Handle_Regist(EventCommunicator communicator) {
		SoundManager.instance.BG_Play(SoundManager.BGM.Library, true);
		communicator.Regist<Title>(Handle_Title);
		communicator.Regist<Show>(Handle_Show);
		communicator.Regist<Goto>(Handle_Goto);
		communicator.Regist<Next>(Handle_Next);
		communicator.Regist<ShowIllust>(Handle_Illust);

        // The callback ignores the result, so the bundle is only requested here.
        AssetBundle_Manager.instance.LoadAssetBundle_OfName((bool success) => {
            return;
        }, true, Const.AssetBundles.Mand_SD.GetDescription());
    }
	public override void Handle_Dispose(EventCommunicator communicator) {
		communicator.UnRegist<Title>(Handle_Title);
		communicator.UnRegist<Show>(Handle_Show);
		communicator.UnRegist<Goto>(Handle_Goto);
		communicator.UnRegist<Next>(Handle_Next);
		communicator.UnRegist<ShowIllust>(Handle_Illust);
	}

	private void Handle_Show(Show obj) {
        // Relies on Handle_Title having run first, because current_info is set only there.
        var Browse_List = DB.Get_StoryDialogue(Current_Chapter_id, current_info.story_id, Current_IsMain);
        Load((int)Browse_List["group"], (int)Browse_List["key"]);
	}
	private void Handle_Goto(Goto obj) {
		Load(obj.group, obj.key);
	}
	private void Handle_Next(Next obj) {
		// Compares references, so this is true once Play has stopped on the block's final row.
		if (current == datas[datas.Count - 1]) {
			if(current.goTo.valid) {
				Load(current.goTo.group, current.goTo.key);
			}
			else {
				var done = new DialogueTitle_UI.Finish();
				ExecuteCommand_UI(done);
			}
		}
		else Play();
	}

	public GameObject Illust;
	public Text IllustTitle;
	public Text IllusterName;
	public Image IllustImage;

    private int Current_Chapter_id;
    private bool Current_IsMain;
    private DB.Story_Info current_info;

	private void Handle_Title(Title obj) {
		Debug.Log("DialogueManager_CL.Handle_Title");
		SoundManager.instance.Effect_Play("04_open_library");


        Current_Chapter_id = obj.chapter_id;
        Current_IsMain = obj.IsMain;
        this.current_info = obj.story_info;

        var View_Title = new DialogueTitle_UI.Show_Title(current_info.story_id, current_info.title, current_info.subtitle);
        ExecuteCommand_UI(View_Title);
        var View_Chapter = new Dialogue_UI.Chapter_info(current_info.title, current_info.subtitle);
        ExecuteCommand_UI(View_Chapter);
	}
	private void Handle_Illust(ShowIllust obj) {

        var Browse_List = DB.Get_StoryDialogue(Current_Chapter_id, current_info.story_id, Current_IsMain);

		if (IllustFirstTime(Current_Chapter_id, current_info.story_id, (int)Browse_List["illust"])) {
			SetIllust((int)Browse_List["illust"]);
		}
	}
	/// <summary>
	/// Returns false once the illustration is marked seen in PlayerPrefs. Chapters below 1000
	/// qualify in two cases: the chapter just before the unlock chapter while the unlock story is
	/// 0, or the unlock chapter itself at or past the unlock story. For example, unlock chapter 4
	/// with story 0 makes chapter 3 qualify. Chapters of 1000 and up qualify when the story book
	/// has no entry for them or the story is at or past that entry's OpenStoryId.
	/// </summary>
	private bool IllustFirstTime(int chapter, int story, int illust) {

		Debug.Log(chapter + " / " + story);
		Debug.Log(UserInfo.User_Story_UnlockChapter + " / " + UserInfo.User_Story_UnlockStory);

		if (PlayerPrefs.GetInt(string.Format("Illust_First_Time_{0}", illust)) == 1) {
			return false;
		}

		if (chapter < 1000) {
			if (chapter == UserInfo.User_Story_UnlockChapter - 1 && UserInfo.User_Story_UnlockStory == 0) {
				return true;
			}
			else if (chapter == UserInfo.User_Story_UnlockChapter
				&& story >= UserInfo.User_Story_UnlockStory) {
				return true;
			}
		}
		else {
			var book = UserInfo.User_StoryBook.Find(x => x.Chapter == chapter);
			if (book == null) {
				return true;
			}
			else if (story >= book.OpenStoryId) {
				return true;
			}
		}
		return false;
	}
	private void SetIllust(int illustId) {
		Debug.Log("SetIllust : " + illustId);
		// An id of 0 or less only hides the panel.
		Illust.gameObject.SetActive(illustId > 0);

		if (illustId > 0) {
			// Marked seen before the image loads, so IllustFirstTime rejects this illustration
			// from now on even if the download fails.
			PlayerPrefs.SetInt(string.Format("Illust_First_Time_{0}", illustId), 1);

			var q = DBManager.Instance.GET_data(
				string.Format(
				"select * from illust_list where uid = {0}" , illustId));
			List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

			if (q.Step()) {
				IllustTitle.text = q.GetString("painting_name");
				IllusterName.text = string.Format(DB.Get_DBText(172), q.GetString("painter_name"));
			}
			q.Release();

            string filepath = DB.Get_Illust_Filepath(illustId.ToString());

            ImageDownloader post = Illust.GetComponent<ImageDownloader>();
            post.Load_Image_FileSize(SetTexture_Background, filepath);

            // Kept black until SetTexture_Background receives the image.
            IllustImage.color = Color.black;
        }
	}

	private void SetTexture_Background(Sprite sprite, ImageDownloader.RESULT result)
	{
            
        if (result == ImageDownloader.RESULT.SUCESS)
		{
            // Scales the image to the screen width: a 1080-wide screen and a 540-wide sprite give
            // a rate of 2. The multiplication starts from whatever scale is current, which
            // OnClick_Illust resets to one.
            float rate = UnityEngine.Screen.width / sprite.rect.width;
            Debug.Log(UnityEngine.Screen.width);
            Debug.Log(sprite.rect.width);
            Debug.Log(rate);
            IllustImage.transform.localScale = IllustImage.transform.localScale * rate;
            
            IllustImage.color = Color.white;
            IllustImage.sprite = sprite;
            IllustImage.SetNativeSize();
        }
    }

    /// <summary>
    /// Filled by Load; Handle_Next compares current against its last element.
    /// </summary>
    private List<DialogueData> datas;
	//enumerator to keep users from iterating past the comment
	private IEnumerator<DialogueData> enumerator;

	private void Load(int group, int key) {
		Debug.Log("Load : " + group + " / " + key);
        
        datas = DB.GetDialogueData(group, key);
        Debug.Log("datas.Count : " + datas.Count);
        enumerator = datas.GetEnumerator();

        Play();
    }
	private DialogueData current;
	/// <summary>
	/// Advances until a COMMENT row or the end of the block. A QUESTION row becomes current but
	/// reading goes on, and OPTION rows gather as answers. So [QUESTION, OPTION, OPTION] shows the
	/// question with two answers, while a following COMMENT row would replace current and stop. If
	/// the enumerator is already at its end, the previous current is sent again with no answers.
	/// </summary>
	private void Play() {
		var answers = new List<DialogueData>();
		bool pass = false;
		while (!pass && enumerator.MoveNext()) {
			Debug.Log(enumerator.Current.type + " / " + enumerator.Current.text);
			switch (enumerator.Current.type) {
				case DialogueData.Type.COMMENT:
					current = enumerator.Current;
					pass = true;
					break;
				case DialogueData.Type.QUESTION:
					current = enumerator.Current;
					break;
				case DialogueData.Type.OPTION:
					answers.Add(enumerator.Current);
					break;
			}
		}

		Debug.Log(current);
		var present = new Dialogue_UI.Play(current, answers);
		ExecuteCommand_UI(present);
	}

	public void OnClick_Illust() {
		Illust.SetActive(false);
		// Resets the scale so the next image's rate multiplies from one, then destroys the loaded
		// texture.
		IllustImage.transform.localScale = Vector2.one;
		if (IllustImage.mainTexture != null) {
			Destroy(IllustImage.mainTexture);
		}
	}
}
