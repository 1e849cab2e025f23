/*
 * Result panel for a cleared stage, driven by a View command. Handle places the score, sets the
 * board to UI state and blocks touches. It then fills in the stage label and star reward, disables
 * the next-stage button when no valid level remains, sets the parent animator's "Clear" flag and
 * prepares the SD. 0.4 s later, SD_Animation plays the clear effects, a tutorial or voice line and
 * sound, and resets the persisted fail counter. The buttons load the library or lobby scene, or
 * open a new ready popup.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class Puzzle_StageClear : UI_Component_Base
{
	public Text Text_Stage;
	public Custom_BitmapNumber BitmapNumber_Reward_Star;
	public Button Button_NextStage;
	public SD_Controller Mand_SD;
	public Animator Fx_StageClear;

	public GameObject Star;
	public GameObject Key;
	public GameObject Fx_HighScore;
	
	public Custom_BitmapNumber BitmapNumber_Score;

	public class View : EventCommandObject<View>
	{
		public int level;
		public int earn_star;
		public bool regame;

		public View(bool _regame, int _level, int _earn_star)
		{
			regame = _regame;
			level = _level;
			earn_star = _earn_star;
		}
	}

	public override void Handle_Regist(EventCommunicator communicator)
	{
		communicator.Regist<View>(Handle);
	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
		Debug.Log("Puzzle_StageNotice.Handle_Dispose()");
		communicator.UnRegist<View>(Handle);
	}

	public void Handle(View command)
	{
		int score = ComboScore.Score.Get_value();
		// The score moves 17 units left for every count beyond the first. A count of 3 gives a
		// margin of 34 and an x of 38.
		int margin = 17 * (BitmapNumber_Score.Number_Count(score) -1);
		
		BitmapNumber_Score.Set_Number(score);
		BitmapNumber_Score.transform.localPosition = new Vector3(72 - margin, BitmapNumber_Score.transform.localPosition.y, 0);



		BoardData.State = BoardState.UI;
		// The high score effect is only ever hidden here, for runs without a best score.
		if(!UserInfo.BestScore)
		{
			Fx_HighScore.SetActive(false);
		}
		
		// Kept off until SD_Animation turns it on and triggers it.
		Fx_StageClear.gameObject.SetActive(false);

		Debug.Log("regame : " + command.regame);

		this.ExecuteCommand_UI(new PuzzleBoard_UI.OnTouchBlock(true));

		Text_Stage.text = string.Format("{0}{1}",DB.Get_DBText(5), command.level);
		BitmapNumber_Reward_Star.Set_Number(command.earn_star);

		// With no valid next level, the button shows DB text 17 and can't be pressed.
		if (!UserInfo.IsValid_PuzzleLevel())
		{
			Button_NextStage.GetComponentInChildren<Text>().text = DB.Get_DBText(17);
			Button_NextStage.interactable = false;
		}

		GetComponent<Image>().enabled = true;
		transform.parent.GetComponent<Animator>().SetBool("Clear", true);

		Mand_SD.Initialize(DB.Get_Character_sd_bundlename(UserInfo.User_RepCharacter), DB.Get_Character_sd_name(UserInfo.User_RepCharacter));
		// Invoke uses the method name as a string, so renaming SD_Animation would quietly stop the
		// delayed effects.
		Invoke("SD_Animation", 0.4f);
	}

	void SD_Animation()
	{
		Debug.Log("@@ SD_Animation");

		// When Puzzle_Max_Stage is 2, the tutorial actions play instead of the clear voice.
		if(UserInfo.Puzzle_Max_Stage == 2)
		{
			Tutorial_UI.Instance.PlayActions();
		}
		else
		{
			SoundManager.instance.Voice_Play(string.Format("voice_{0}_7",UserInfo.User_RepCharacter));
		}

		Fx_StageClear.gameObject.SetActive(true);
		Fx_StageClear.SetTrigger("Play");
		Star.SetActive(false);
		Key.SetActive(false);

		Mand_SD.Play_Animation(SD_Controller.Anim_State.Action);
		SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Puzzle_Clear);

		// A clear resets the counter that Puzzle_StartPopup increments at the start of each
		// attempt on the highest stage.
		UserInfo.User_StageFailCount = 0;
		Debug.Log("Clear UserInfo.User_StageFailCount : " + UserInfo.User_StageFailCount);
		DataBox.SaveLocal_Prefs(Const.User_Key.StageFailCount.GetDescription(), UserInfo.User_StageFailCount);
	}

	public void OnClick_GotoLibrary()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Library);
	}

	public void OnClick_GotoLobby()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
	}

	public void OnClick_Next_Puzzle()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

		// Without enough hearts, no ready popup is created.
		if (!UserInfo.Check_Heart_Enough()) { return; }


		Const.Prefabs.ReadyPuzzle.InstantiateFromResources();
	}

	/// <summary>
	/// Does nothing, so generic close handling can't dismiss the result panel.
	/// </summary>
	public override void OnClick_Close()
	{
		return;
	}
}
