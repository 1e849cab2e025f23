/*
 * Popup offering to unlock a story chapter. SetContents reads the chapter's StorySet row to fill
 * the title, the unlock condition and the price, and stores a callback. OnClick runs that callback
 * before closing. The condition check, cost line and confirm button are shown according to whether
 * the prerequisite story is cleared and whether cash covers the price.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;


public class BuyStory_UI : UI_Component_PopUp
{
	public Text Text_Title;
	public Text Text_Condition;

	public Custom_BitmapNumber Cost;
	public GameObject Check_Condition;
	public GameObject Line_Cost;
	public GameObject Desc_Cost;
	public GameObject Button_Condition;

    public override void Handle_Regist(EventCommunicator communicator)
    {
		var canvas = GetComponent<Canvas>();

		if (canvas != null)
		{
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = "UI_2";
		}

		Show_Window();
	}
	
    public override void Handle_Dispose(EventCommunicator communicator)
    {

    }

	System.Action next;
	public void SetContents(int chapterId, System.Action action)
	{
		next = action;

		SQLiteQuery data = DBManager.Instance.GET_data(string.Format("select * from StorySet where chapter_id = {0}", chapterId));
		if (data.Step())
		{
			Text_Title.text = data.GetString("title");
			int unlockChapterId = data.GetInteger("unlock_chapter_id");
			int unlockStoryId = data.GetInteger("unlock_story_id");

			Text_Condition.text = string.Format(DB.Get_DBText(132), unlockChapterId, unlockStoryId);

			Cost.Set_Number(data.GetInteger("unlock_price"));

			// The buy button shows only when the prerequisite story is not locked and cash
			// suffices. For example, a locked story hides the button even with enough cash, while
			// the cost line still follows cashEnough alone.
			bool storyFailed = UserInfo.Check_Story_Locked(unlockChapterId, unlockStoryId);
			bool cashEnough = UserInfo.Check_Cash_Enough(data.GetInteger("unlock_price"));
			
			Check_Condition.SetActive(!storyFailed);
			Line_Cost.SetActive(cashEnough);
			Button_Condition.SetActive(storyFailed? false : cashEnough);
		}
		// Release runs whether or not a row was found.
		data.Release();
	}
	
	public override void OnClick_Close()
	{
		base.OnClick_Close();
		transform.Find("Panel_Menu_Top").GetComponent<Animator>().SetTrigger("close");
	}
	
	public void OnClick()
	{
		if (next != null)
		{
			next();
		}

		OnClick_Close();
	}
}
