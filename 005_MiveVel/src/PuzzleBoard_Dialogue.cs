/*
 * Shows a timed speech panel with the representative character's SD sprite whenever a Dialogue_In
 * command arrives. Handle_Regist subscribes Handle and starts an asset bundle load whose callback,
 * LoadedImage, picks a sprite name and sets the cut-in image. Handle opens the panel, fires the
 * Intro trigger, schedules OnClick_Close after end_time and registers Exit_Proccess with
 * DataBox.PopUp_Add. OnClick_Close asks DataBox to close the popup, and Exit_Proccess plays Outro
 * and disables the panel. Button_Screen.enabled acts as the "dialogue open" flag, and ImOutro
 * keeps the outro from running twice.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class PuzzleBoard_Dialogue : UI_Component_Base
{
	Image Panel_Image;
	Animator Panel_Animator;
	public Image Image_SD;
	public Text Inner_Text;
	public Button Button_Screen;
	/// <summary>
	/// Set to true by Exit_Proccess once the outro starts, and reset by Set_Dialogue, so repeated
	/// close requests during one outro are ignored.
	/// </summary>
	bool ImOutro;
	/// <summary>
	/// Replaced on each accepted command and invoked from Set_Dialogue with that command's lucky
	/// flag.
	/// </summary>
	System.Action<bool> Action_Outro;

	public class Dialogue_In : EventCommandObject<Dialogue_In>
	{
		public string inner_text;
		public float end_time;
		public bool lucky;
		public System.Action<bool> action_outro;

		/// <summary>
		/// With the default end_time, the dialogue closes itself 3 seconds after it opens.
		/// </summary>
		public Dialogue_In(string _inner_text, System.Action<bool> action, bool _lucky, float _end_time = 3f)
		{
			inner_text = _inner_text;
			action_outro = action;
			end_time = _end_time;
			lucky = _lucky;
		}
	}

	public override void Handle_Regist(EventCommunicator communicator)
	{
		Debug.Log("GameBoard_Dialogue : Handle_Regist");
		communicator.Regist<Dialogue_In>(Handle);
		Panel_Image = GetComponent<Image>();
		Panel_Animator = GetComponent<Animator>();
		ImOutro = false;
		// Starting disabled lets the first Dialogue_In through the busy check in Handle.
		Button_Screen.enabled = false;
		AssetBundle_Manager.instance.LoadAssetBundle_OfName(LoadedImage, true, Const.AssetBundles.Mand_SD.GetDescription());
	}

	void LoadedImage(bool IsSuccess)
	{
		if (IsSuccess)
		{
			string name = DB.Get_Character_sd_name(UserInfo.User_RepCharacter);

			// Sprite names: a "petito" name becomes petito_2 for character "100" and petito_1
			// otherwise, any "illios" name becomes illios_3, and any other name gets "_1"
			// appended, e.g. "abc" becomes "abc_1".
			if(name.Contains("petito"))
			{
				if(UserInfo.User_RepCharacter.Equals("100"))
				{
					name = "petito_2";
				}
				else
				{
					name = "petito_1";
				}
			}
			else if(name.Contains("illios"))
			{
				name = "illios_3";
			}
			else
			{
				name = string.Format("{0}_1",DB.Get_Character_sd_name(UserInfo.User_RepCharacter));
			}

			Set_Cutin_Image(AssetBundle_Manager.instance.LoadAsset_Sprite("sd_character.unity3d", name));
		}
		else
		{
			Debug.Log("Failed Loading SD image");
		}
	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
		communicator.UnRegist<Dialogue_In>(Handle);
	}

	  
	void Set_Cutin_Image(Sprite sprite)
	{
		Image_SD.sprite = sprite;
		Image_SD.SetNativeSize();
	}

	void Set_Dialogue(string _inner_text, bool lucky)
	{
		ImOutro = false;
		Inner_Text.text = _inner_text;
		// Clears a pending Outro trigger from an earlier close so it can't fire right after Intro.
		Panel_Animator.ResetTrigger("Outro");
		Panel_Animator.SetTrigger("Intro");

		if (Action_Outro != null)
		{
			Action_Outro(lucky);
		}
	}

	public void Handle(Dialogue_In command)
	{
		// A command that arrives while a dialogue is open is dropped, not queued.
		if (Button_Screen.enabled == true)
		{
			Debug.Log("Already dialogue is intro state.");
			return;
		}

		Action_Outro = command.action_outro;
		Panel_Image.raycastTarget = true;
		Button_Screen.enabled = true;
		Set_Dialogue(command.inner_text, command.lucky);
		// Cancels any earlier timer so a previous dialogue's auto-close can't cut this one short.
		CancelInvoke("OnClick_Close");
		Invoke("OnClick_Close", command.end_time);
		DataBox.PopUp_Add(false, Exit_Proccess);
	}

	public override void OnClick_Close()
	{
		// Once the outro has started, the timer and the screen button do nothing.
		if (ImOutro) return;
		DataBox.PopUp_Close(false);
	}

	public void Exit_Proccess()
	{
		Debug.Log("GameBoard_Dialogue.OnClick_Close()");
		if (ImOutro) return;
		Panel_Image.raycastTarget = false;
		ImOutro = true;
		// Clears Intro so an Intro trigger that hasn't been consumed can't replay after the outro.
		Panel_Animator.ResetTrigger("Intro");
		Panel_Animator.SetTrigger("Outro");
		Button_Screen.enabled = false;
		PuzzleManager.EffectControl.Stop_Hint();
	}
}
