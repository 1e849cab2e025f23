/*
 * Asks for confirmation before unlocking a story or buying a sub-story, then forwards the
 * confirmed request to Bridge_LibraryData as a client command. Results come back through the two
 * Handledelegate callbacks, which send Select_Story or Initialize_ChapterContents to
 * Library_Panel_UI. unlockInfo holds the story from the latest unlock prompt so the callback knows
 * which one to open.
 */
using OwlLibForUnity.EventUtil;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Library_UI : UI_Component_Base
{
	#region Class_Event
	public class Ask_UnlockStory : EventCommandObject<Ask_UnlockStory>
	{
		public DB.Story_Info story_info;
		public Ask_UnlockStory(DB.Story_Info story_info)
		{
			this.story_info = story_info;
		}
	}

	public class Ask_BuySubStory : EventCommandObject<Ask_BuySubStory>
	{
		public DB.Chapter_Info info;
		public Ask_BuySubStory(DB.Chapter_Info info)
		{
			this.info = info;
		}
	}
	#endregion Class_Event

	OpenStory_UI Popup;
	public override void Handle_Regist(EventCommunicator communicator)
	{
		// Seeds UnityEngine.Random from the current tick count cast to int; the panel's layout
		// code draws from the same generator.
		UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
		communicator.Regist<Ask_UnlockStory>(Handle);
		communicator.Regist<Ask_BuySubStory>(Handle);
	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
		communicator.UnRegist<Ask_UnlockStory>(Handle);
		communicator.UnRegist<Ask_BuySubStory>(Handle);
	}

	public override void OnClick_Close()
	{

	}

	DB.Story_Info unlockInfo;
	private void Handle(Ask_UnlockStory command)
	{
		Debug.Log("Ask_UnlockStory 1");
		unlockInfo = command.story_info;

		Popup = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.OpenStory).GetComponent<OpenStory_UI>();
		Popup.SetKeys(command.story_info.cost, () => {
			Bridge_LibraryData.OpenStory c = new Bridge_LibraryData.OpenStory(Handledelegate_OpenStory, command.story_info);
			DataBox.Excute_ExternalEventCommand_CL(c);
		});
	}

	/// <summary>
	/// Checks cash first: if there is not enough, it shows a message and the fail sound. Otherwise
	/// it opens a confirmation box with the cost formatted into DB text 130.
	/// </summary>
	private void Handle(Ask_BuySubStory command)
	{
		if (!UserInfo.Check_Cash_Enough(command.info.cost))
		{
			DataBox.Message_NoneTitle(DB.Get_DBText(46));
			SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
		}
		else
		{
			UI_Global.UI_MessageBox_NoTitle 세부내용 = new UI_Global.UI_MessageBox_NoTitle(string.Format(DB.Get_DBText(130),command.info.cost), () =>
			{
				Bridge_LibraryData.BuySubStory c = new Bridge_LibraryData.BuySubStory(Handledelegate_BuySubStory, command.info);
				DataBox.Excute_ExternalEventCommand_CL(c);
			}, OnClick_No);

			ExecuteCommand_UI(세부내용);
		}
	}
		
	void OnClick_No()
	{
		SoundManager.instance.Effect_Play("01_click");
	}


	private void Handledelegate_OpenStory(bool IsSuccess, int result)
	{
		if (IsSuccess)
		{
			var cmd = new Library_Panel_UI.Select_Story(unlockInfo);
			ExecuteCommand_UI(cmd);
		}
	}
	private void Handledelegate_BuySubStory(bool IsSuccess, int result)
	{
		if (IsSuccess)
		{
			// The result is used as the chapter id to rebuild.
			var cmd = new Library_Panel_UI.Initialize_ChapterContents(result);
			ExecuteCommand_UI(cmd);
		}
	}
}
