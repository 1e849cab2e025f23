/*
 * Shows a character's full-size cut-in image in a popup when a View command arrives through the
 * event communicator. Registering hides the panels and close button first. The handler places and
 * sizes the sprite, fades both panels in and pushes OnClose onto the popup stack. Closing fades
 * both panels back to zero and hides them again once each fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using DG.Tweening;

public class MandCutinView_UI : UI_Component_Base {

	public Image 	 Image_Cutin;

	public FadeInOut Panel_Roots;
	public FadeInOut Panel_Name;

	public GameObject Button_Close;

	public class View : EventCommandObject<View>{
		public Sprite cutin;
		public string Id;

		public View(string id, Sprite _cutin){
			Id = id;
			cutin = _cutin;
		}
	}

	public override void Handle_Regist(EventCommunicator communicator){
		// Starts hidden, so nothing shows until the first View command arrives.
		OnClose_Complete ();
		communicator.Regist<View> (Handle);
	}
	public override void Handle_Dispose(EventCommunicator communicator)
	{ 
		communicator.UnRegist<View> (Handle);
	}

	public override void OnClick_Close()
	{
		DataBox.PopUp_Close (true);
	}

	private void OnClose(){
		Panel_Roots.Current_and_Play (0, Const.Default_Animation_Time, 0, 0, 0, OnClose_Complete);
		Panel_Name.Current_and_Play (0, Const.Default_Animation_Time, 0, 0, 0, OnClose_Complete);
		Button_Close.GetComponent<Button> ().interactable = false;
	}

	private void OnClose_Complete(){
		Button_Close.SetActive (false);
		this.Panel_Roots.gameObject.SetActive (false);
		this.Panel_Name.gameObject.SetActive (false);
	}

	private void Handle(View command){
		// Ids "2" and "3" shift the image 35 units down; every other id sits at (1, 1).
		if (command.Id == "2" || command.Id == "3") {
			Image_Cutin.transform.localPosition = new Vector2 (0, -35);
		} else {
			Image_Cutin.transform.localPosition = Vector2.one;
		}

		Button_Close.SetActive (true);
		// The button is re-enabled here because OnClose turned it off while the panels faded out.
		Button_Close.GetComponent<Button> ().interactable = true;


		Image_Cutin.sprite = command.cutin;
		Image_Cutin.SetNativeSize ();

		float imageReleaseRate = Screen.width / command.cutin.rect.width;

		this.Panel_Roots.gameObject.SetActive (true);
		this.Panel_Name.gameObject.SetActive (true);
		Panel_Roots.Init_Set_and_Play (0, Const.Default_Animation_Time, 0, 0, 0, 1, View_Complete);
		Panel_Name.Init_Set_and_Play (0, Const.Default_Animation_Time, 0,0,0, 1, View_Complete);

		DataBox.PopUp_Add (true, OnClose);
	}

	private void View_Complete(){
	}
}
