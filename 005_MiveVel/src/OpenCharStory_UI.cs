/*
 * Shows a popup about opening a character's story. SetContents stores the id and fills Title and
 * Condition with DB texts containing the character's name. OnClick_GoMandScene saves the id in
 * PlayerPrefs and loads the Mand scene. Registration moves the canvas to screen-space-camera on
 * the main camera, on sorting layer "UI_2".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenCharStory_UI : UI_Component_PopUp
{
	public Text Title;
	public Text Condition;
	private int charId;

	public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
	{
	}

	public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
	{
		Canvas canvas = GetComponent<Canvas>();
		if(canvas != null){
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = "UI_2";
		}

		Show_Window();
	}

	public void SetContents(int charId){
		this.charId = charId;
		string charName = DB.Get_Character_name(charId.ToString());
		Title.text = string.Format(DB.Get_DBText(216), charName);
		Condition.text = string.Format(DB.Get_DBText(217), charName);
	}

	/// <summary>
	/// After the base close, fires the "close" trigger on the Animator of the Panel_Menu_Top child.
	/// </summary>
	public override void OnClick_Close()
	{
		base.OnClick_Close();
		Transform topAnim = transform.Find("Panel_Menu_Top");
		Animator animator = topAnim.GetComponent<Animator>();
		animator.SetTrigger("close");
	}

	public void OnClick_GoMandScene(){
		string str = "charatery_selected_category";
		PlayerPrefs.SetInt(str, charId);
		LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Mand);
	}
}
