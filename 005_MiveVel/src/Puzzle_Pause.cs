/*
 * Runs the in-puzzle pause popup: a View command blocks board touches, registers the popup with
 * DataBox so that OnClose is its close callback, loads the three volume sliders from SoundManager
 * and puts the board in the UI state. Slider changes go to SoundManager at once. Going to the
 * lobby or quitting the app first deletes the saved puzzle file at Const.SavePuzzlePath. A retry
 * ends the stage through PuzzleEnd and, when the callback reports success, deletes that file and
 * opens the ready-puzzle prefab. An ApplicationQuit command takes the same route as the quit
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using Petito_Share;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using static Petito_Share.Petito_Enum;

using System.IO;

public class Puzzle_Pause : UI_Component_Base
{
	public Slider Slider_BG;
	public Slider Slider_SE;
	public Slider Slider_VC;

	public GameObject Button_AppQuit;

	public override void Handle_Regist ( EventCommunicator communicator )
	{
        // The quit button is hidden on registration, and nothing in this class shows it again.
        Button_AppQuit.SetActive(false);
        communicator.Regist<ApplicationQuit>(Handle);
        communicator.Regist<View>(Handle);
	}

	public override void Handle_Dispose ( EventCommunicator communicator )
	{
		communicator.UnRegist<ApplicationQuit>( Handle );
		communicator.UnRegist<View>( Handle );
	}
	
	public class View : EventCommandObject<View> {}
	public void Handle ( View command )
	{
		Debug.Log("Puzzle_Pause view");

		ExecuteCommand_UI(new PuzzleBoard_UI.OnTouchBlock(true));

		// OnClick_Close and Goto_Lobby close through DataBox.PopUp_Close rather than calling
		// OnClose directly.
		DataBox.PopUp_Add(false, OnClose);

		// Sliders take the current volumes before the popup shows, so they match the sound
		// settings.
		Reset_Buttons();

		GetComponent<Image>().enabled = true;
		transform.parent.GetComponent<Animator>().SetBool("Pause", true);

		BoardData.State = BoardState.UI;
	}

	public override void OnClick_Close()
	{
		DataBox.PopUp_Close(false);
	}

	void OnClose()
	{
		ExecuteCommand_UI(new PuzzleBoard_UI.OnTouchBlock(false));

		GetComponent<Image>().enabled = false;

		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

		// Gives the board back its IDLE state, undoing what Handle set.
		BoardData.State = BoardState.IDLE;

		transform.parent.GetComponent<Animator>().SetBool("Pause", false);
	}

	public void OnValueChange_BG()
	{
		Debug.Log("Puzzle_Pause.OnClick_BGM()");
		SoundManager.instance.VolumeChange_BGM(Slider_BG.value);
	}

	public void OnValueChange_SE()
	{
		Debug.Log("Puzzle_Pause.OnClick_SE()");
		SoundManager.instance.VolumeChange_SE(Slider_SE.value);
		// A click plays after the change so the new effect volume can be heard; the BGM slider
		// plays none.
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
	}

    public void OnValueChange_VC()
    {
        Debug.Log("Puzzle_Pause.OnClick_SE()");
        SoundManager.instance.VolumeChange_VC(Slider_VC.value);
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
    }

    void Reset_Buttons()
	{
		Slider_SE.value = SoundManager.instance.Get_SE_Volume();
		Slider_BG.value = SoundManager.instance.Get_BG_Volume();
        Slider_VC.value = SoundManager.instance.Get_VC_Volume();
    }

	public void OnClick_Main()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		Debug.Log("Puzzle_Pause.OnClick_Main()");

		DataBox.Message_NoneTitle(DB.Get_DBText(128), Goto_Lobby, delegate(){});
	}

	public void OnClick_ReTry()
	{
		SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
		Debug.Log("Puzzle_Pause.OnClick_ReTry()");

		// A retry is only offered when UserInfo.Check_Heart_Enough returns true.
		if (!UserInfo.Check_Heart_Enough() )
			return;

		DataBox.Message_NoneTitle(DB.Get_DBText(129), Retry_temp, delegate(){});
	}

	void Goto_Lobby()
	{
		string m_path = Const.SavePuzzlePath();
		// The save file is deleted only if it exists, before the popup closes and the lobby loads.
		if( File.Exists( m_path) )
		{
			_BinaryFormatter.DeleteFile(m_path);
		}

		DataBox.PopUp_Close(false);
		LoadSceneManager.Instance.LoadScene( LoadSceneManager.Scene.Scene_Lobby );
	}

	void Retry_temp()
	{
		// This class's Game_StageExit is passed as the callback that PuzzleEnd reports back to.
		DataBox.Excute_ExternalEventCommand_CL(new Bridge_PuzzleData.PuzzleEnd(this.Game_StageExit, false, 0, 0));
	}

	public void Game_StageExit(bool IsSucess, bool regame,int earn_star, RewardItem reward)
	{
		// Only a successful exit deletes the save and opens ReadyPuzzle.
		if (IsSucess)
		{
			string m_path = Const.SavePuzzlePath();
			if( File.Exists( m_path) )
			{
				_BinaryFormatter.DeleteFile(m_path);
			}

			Const.Prefabs.ReadyPuzzle.InstantiateFromResources();
        }
    }
	

	public void Handle ( ApplicationQuit command ) {
		// Lets other code raise the quit confirmation through the communicator.
		OnClick_ApplicationQuit();
	}

	public class ApplicationQuit : EventCommandObject<ApplicationQuit> { }
	public void OnClick_ApplicationQuit()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Debug.Log("Puzzle_Pause.OnClick_Close()");
        
        DataBox.Message_Ask_GameQuit(delegate()
        {
            // The saved puzzle is removed only after the player confirms, just before
            // Application.Quit.
            string m_path = Const.SavePuzzlePath();
            if (File.Exists(m_path))
            {
                _BinaryFormatter.DeleteFile(m_path);
            }
            Application.Quit();
        });
    }
}
