/*
 * Result panel for a failed stage, driven by a View command. Handle sets the board to UI state,
 * blocks touches, shows the level number, sets the parent animator's "Fail" flag and prepares the
 * SD. 0.7 s later, SD_Animation plays the walk animation, the fail effect, a sound and a voice
 * line. Retry opens a new ready popup only when hearts suffice, and the lobby button loads the
 * lobby scene.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class Puzzle_StageFail : UI_Component_Base
{
	public Text Text_Stage;
	public SD_Controller Mand_SD;
	public Animator Fx_StageFail;
	public GameObject HelpComment;


	public class View : EventCommandObject<View>
	{
		public int level;
		public int earn_star;

		public View(int _level, int _earn_star)
		{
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
		BoardData.State = BoardState.UI;
		this.ExecuteCommand_UI(new PuzzleBoard_UI.OnTouchBlock(true));
		
		Text_Stage.text = command.level.ToString();
		GetComponent<Image>().enabled = true;
		transform.parent.GetComponent<Animator>().SetBool("Fail", true);
		Mand_SD.Initialize(DB.Get_Character_sd_bundlename(UserInfo.User_RepCharacter), DB.Get_Character_sd_name(UserInfo.User_RepCharacter));
		// String-based Invoke, so the target's name must stay "SD_Animation".
		Invoke("SD_Animation", 0.7f);
	}

	void SD_Animation()
	{
		Mand_SD.Play_Animation(SD_Controller.Anim_State.Walk);
		Fx_StageFail.gameObject.SetActive(true);

		SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Puzzle_Failed);
		SoundManager.instance.Voice_Play(string.Format("voice_{0}_8", UserInfo.User_RepCharacter));
	}

	public void OnClick_GotoLobby()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
	}

	public void OnClick_Retry_Puzzle()
	{
		// The click sound plays only when the retry goes ahead.
		if (!UserInfo.Check_Heart_Enough()) { return; }

		Retry_temp();

		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
	}

	void Retry_temp()
	{
		Const.Prefabs.ReadyPuzzle.InstantiateFromResources();
	}

	/// <summary>
	/// Empty, so the fail panel can't be closed through the generic close path.
	/// </summary>
	public override void OnClick_Close()
	{
		return;
	}

}
