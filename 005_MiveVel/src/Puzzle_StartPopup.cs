/*
 * Gate shown before a puzzle starts. If a saved puzzle file exists, the game resumes at once and
 * the popup hides itself. Otherwise Confirm sends a PuzzleStart command through DataBox. On
 * success it follows up with an HTTP EndGameStartRequest carrying GameStart_Count. Only a SUCCESS
 * result updates the fail counter, closes the popup, starts the board, runs the tutorial or a
 * hint, and saves the start count. Failures at either step show a server error. Two overloads
 * share the name HandleAction_PuzzleStartComplete and are told apart by their parameters.
 */
using UnityEngine;
using UnityEngine.UI;
using Petito_Share;
using DG.Tweening;
using OwlLibForUnity.EventUtil;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;

public class Puzzle_StartPopup : UI_Component_Base
{
	public RectTransform Panel_Popup;
	public Button Button_Confirm;

	public override void Handle_Regist(EventCommunicator communicator)
	{
		// When a saved puzzle file exists, no server round trip or popup is used.
		if (System.IO.File.Exists(Const.SavePuzzlePath()) )
		{
			BoardData.State = BoardState.IDLE;


			BlockBoard.Instance.StartGame();
			
			gameObject.SetActive(false);
		}
		else
		{
			Button_Confirm.onClick.AddListener(OnClick_PuzzleStart);
			DataBox.PopUp_Add(false, OnClick_Close);
		}

	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
	}

	public override void OnClick_Close()
	{
		// Shrinks the panel's height to 0 over the default animation time, then destroys the
		// popup.
		Panel_Popup.DOScaleY(0f, Const.Default_Animation_Time).OnComplete(() =>
		{
			OnDestroyMe();
		});
	}


	void OnClick_PuzzleStart()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

		Debug.Log("OnClick_PuzzleStart");

		DataBox.Excute_ExternalEventCommand_CL(new Bridge_PuzzleData.PuzzleStart(HandleAction_PuzzleStartComplete));
		// The loading indicator is turned off in the callback for both success and failure.
		LoadSceneManager.Instance.Loading_On();
	}

	private void HandleAction_PuzzleStartComplete(bool IsSuccess, int resultNo)
	{
		Debug.Log("Puzzle_StartPopup.HandleAction_PuzzleStartComplete() : " + IsSuccess + ", " + resultNo);

		LoadSceneManager.Instance.Loading_Off();

		if (IsSuccess)
		{
			EndGameStartRequest request = new EndGameStartRequest();
			request.GameStartCount = UserInfo.GameStart_Count;
			Debug.Log("@@@@@ EndGameStartRequest UserInfo.GameStart_Count : " + UserInfo.GameStart_Count);
			// The method group resolves to the (response, request) overload by its signature.
			HttpManager.Instance.RunRequest_User<EndGameStartRequest, EndGameStartResponse>(request, HandleAction_PuzzleStartComplete);
		}
		else
		{
			DataBox.Message_Error_Server(resultNo);
		}
	}

	private void HandleAction_PuzzleStartComplete(EndGameStartResponse response, EndGameStartRequest request)
	{
		Debug.Log("HandleAction_PuzzleStartComplete : " + "result code : " + response.ResultNumber);

		switch (response.ResultNumber)
		{
			case (int)EndGameStartResponse.Results.SUCCESS:

				// Only attempts on the highest reached stage count. Puzzle_StageClear resets the
				// counter to 0 on a clear.
				if(UserInfo.Puzzle_Select_Stage == UserInfo.Puzzle_Max_Stage)
				{
					UserInfo.User_StageFailCount++;
				}

				Debug.Log("Fail View UserInfo.User_StageFailCount : " + UserInfo.User_StageFailCount);

				DataBox.SaveLocal_Prefs(Const.User_Key.StageFailCount.GetDescription(), UserInfo.User_StageFailCount);

				// Disabling Confirm stops a second start request while the popup closes.
				Button_Confirm.enabled = false;
				DataBox.PopUp_Close(false);

				BlockBoard.Instance.StartGame();
				BlockBoard.Instance.SetOutItem();
				// A hint is shown only when StartTutorial returns false.
				if(PuzzleTutorial.Instance.StartTutorial()) { } else { BlockBoard.Instance.ShowHint(); }



				DataBox.SaveLocal_Prefs(Const.User_Key.GAME_START_COUNT.GetDescription(), UserInfo.GameStart_Count);
				break;

			default:
				DataBox.Message_Error_Server(response.ResultNumber);
				break;
		}
	}
}
