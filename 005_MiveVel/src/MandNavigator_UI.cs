/*
 * Builds a row of character navigation items and tracks which one is selected.
 * Initialize_MandNavigator reuses or clones child items, sets their on/off sprites and names each
 * one after its character id. Clicks parse that name back and pass the id to the callback set by
 * AddObserver_ResetPage. Reset_Navigation, called directly or through OnReset_Navigation, toggles
 * the old and new items, updates the arrow animator and marks unlocked and main characters. The
 * arrow handlers read Prev_Item, so a selection must exist before they are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using static Petito_Share.Petito_Enum;


public class MandNavigator_UI : UI_Component_Base {

	public Transform Item_Parent;
	public Transform Item_Child;

	private Transform Prev_Item;
	private Action<int> Action_PageReset;

	public Animator Buttons;

	public override void Handle_Regist(EventCommunicator communicator){
		
	}
	public override void Handle_Dispose(EventCommunicator communicator){ }

	public void Initialize_MandNavigator(List<int> characters){
		int currentChapter = UserInfo.User_StoryBook.Find (x => x.StoryType == StoryTypes.MAIN_STORY).Chapter;
		for (int i = 0; i < characters.Count; i++) {
			Transform child;
			// Existing children are reused by index and reactivated, and only missing ones are
			// cloned, so repeated calls don't grow the row; children past characters.Count are
			// left unchanged.
			if (i < Item_Parent.childCount) {
				child = Item_Parent.GetChild (i);
				if (!child.gameObject.activeSelf) {
					child.gameObject.SetActive (true);
				}
			} else {
				child = Item_Child.Instantiate_To<Transform> (Item_Parent);
			}

			child.Find ("on").GetComponent<Image> ().sprite = Utils.SpriteAtlas.GetSprite ("Album", string.Format ("char_nav_{0}_on", characters[i]));
			child.Find ("off").GetComponent<Image> ().sprite = Utils.SpriteAtlas.GetSprite ("Album", string.Format ("char_nav_{0}_off", characters[i]));

			// The name holds the character id, which OnClick_Reset_Mand and Set_MainMand parse
			// back with int.Parse.
			child.gameObject.name = characters[i].ToString ();
		}
	}

	public void AddObserver_ResetPage(Action<int> action){
		Action_PageReset = action;
	}

	public void OnReset_Navigation(int siblingIndex){
		Debug.Log ("OnReset_Navigation : " + siblingIndex);
		Reset_Navigation (Item_Parent.GetChild (siblingIndex));
	}

	public void OnClick_Reset_Mand(Transform sel){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		int id = int.Parse (sel.name);
		Debug.Log ("MandNavigator_UI.Reset_Chapter()" + id);
		// Only the id is passed on; the highlighted item changes only when Reset_Navigation is
		// called.
		if (Action_PageReset != null) {
			Action_PageReset.Invoke (id);
		}
	}
	public void OnClick_ArrowLeft(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		// At the first item nothing happens; otherwise the left neighbour's id goes to the
		// observer.
		if (Prev_Item.GetSiblingIndex () == 0) {
			return;
		}
		OnClick_Reset_Mand (Prev_Item.parent.GetChild (Prev_Item.GetSiblingIndex () - 1));
	}
	public void OnClick_ArrowRight(){
		SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
		if (Prev_Item.GetSiblingIndex () >= Item_Parent.childCount - 1) {
			return;
		}
		OnClick_Reset_Mand (Prev_Item.parent.GetChild (Prev_Item.GetSiblingIndex () + 1));
	}
	public void Reset_Navigation(Transform sel){
		Debug.Log ("Reset_Navigation");
		// Choosing the current item again returns early, so its toggle trigger isn't fired a
		// second time.
		if (Prev_Item == sel) {
			return;
		}

		// On the first selection there is no earlier item to toggle back.
		if(Prev_Item != null){
			Prev_Item.GetComponent<Animator> ().SetTrigger ("toggle");
			Prev_Item.GetComponent<Button> ().interactable = true;
		}
		sel.GetComponent<Animator> ().SetTrigger ("toggle");
		sel.GetComponent<Button>().interactable = false;

		Prev_Item = sel;
		Reset_Arrows (Prev_Item);
		Set_MainMand ();

	}

	public void Set_MainMand(){
		// The first loop shows the "on" image only for enabled characters; the second clears every
		// "main" mark so that only the representative character's mark is turned on below.
		foreach (Transform item in Item_Parent) {
			item.Find ("on").gameObject.SetActive (UserInfo.User_Characters.IsEnable (int.Parse (item.name)));
		}
		foreach (Transform item in Item_Parent) {
			item.Find ("main").gameObject.SetActive (false);
		}
		Item_Parent.Find(UserInfo.User_RepCharacter.ToString()).Find ("main").gameObject.SetActive (true);
	}

	public void Reset_Arrows(Transform current){
		// With three items, index 2 gets "left", index 0 gets "right" and index 1 gets "both"; a
		// single item matches the first branch and gets "left".
		if (current.GetSiblingIndex () >= Item_Parent.childCount - 1) {
			Buttons.SetTrigger ("left");
		} else if (current.GetSiblingIndex () <= 0) {
			Buttons.SetTrigger ("right");
		} else {
			Buttons.SetTrigger ("both");
		}
	}

	public override void OnClick_Close() {  }
}
