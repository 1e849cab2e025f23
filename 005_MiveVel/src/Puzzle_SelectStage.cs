/*
 * Stage selection popup with a grid of numbered stage buttons. In the puzzle scene, registration
 * hides the MaskUp/MaskDown objects and raises the user state UI, and Dispose restores both. The
 * saved stage comes from PlayerPrefs, or from Puzzle_Max_Stage - 1 if none is stored. SetStage
 * numbers the grid for a 100-stage page and puts the magic circle and SD marker on the saved
 * stage. Clicking an unlocked stage moves the markers and asks for confirmation. Confirming sets
 * Puzzle_Select_Stage and opens the ready screen. Cancelling puts the markers back.
 */
using UnityEngine;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;

public class Puzzle_SelectStage : UI_Component_PopUp
{
	public ScrollRect Scroll;
	public Transform Contents;
	public Image SD;
	public Transform MagicCircle;

	int SaveStage;
	/// <summary>
	/// Button that held the saved stage when the grid was last numbered. Buttons are renamed on
	/// every page change, so its name is compared with SaveStage before it is reused.
	/// </summary>
	Transform SaveStageTrans;

	GameObject MaskUp;
	GameObject MaskDown;

	public override void Handle_Regist(EventCommunicator communicator)
	{
		UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
		if (scene.name.Equals(LoadSceneManager.Scene.Scene_Puzzle.GetDescription()))
		{
			// GameObject.Find only returns active objects, so the references are kept here for
			// Handle_Dispose to reactivate them.
			MaskUp = GameObject.Find("MaskUp");
			MaskUp.SetActive(false);
			MaskDown = GameObject.Find("MaskDown");
			MaskDown.SetActive(false);

			GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateUp();
		}

		Canvas canvas = GetComponent<Canvas>();
		if (canvas != null)
		{
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = "UI_2";
		}

		if(PlayerPrefs.HasKey(Const.User_Key.SaveStage.GetDescription()))
		{
			SaveStage = PlayerPrefs.GetInt(Const.User_Key.SaveStage.GetDescription());
		}
		else
		{
			SaveStage = UserInfo.Puzzle_Max_Stage -1;
		}

		Debug.Log("SaveStage : " + SaveStage);
	
		SetStage(0);
		Show_Window();
	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(LoadSceneManager.Scene.Scene_Puzzle.GetDescription()))
		{
			MaskUp.SetActive(true);
			MaskDown.SetActive(true);

			GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateDown();
		}
	}

	/// <summary>
	/// Each child of Contents is a row whose child 0 is skipped. Child j of row i gets stage i*10 +
	/// j + tapnum, e.g. row 2, child 3 on page offset 100 is stage 123. The button's name is set to
	/// that number.
	/// </summary>
	void SetStage(int tapnum = 0)
	{
		// Markers are hidden first and shown again only if SaveStage falls on the page being
		// numbered.
		MagicCircle.gameObject.SetActive(false);
		SD.gameObject.SetActive(false);
		for(int i = 0; i < Contents.childCount; i++)
		{
			for (int j = 1; j < Contents.GetChild(i).childCount; j++)
			{
				int stage = i * 10 + j + tapnum;
				Transform pannelButton = Contents.GetChild(i).GetChild(j);

				pannelButton.name = stage.ToString();
				pannelButton.Find("StageButton_Purple").gameObject.SetActive(true);

				pannelButton.Find("StageCount").GetComponent<Custom_BitmapNumber>().Set_Number(stage);
				pannelButton.Find("StagePoint").GetComponent<Custom_BitmapNumber>().Set_Number(UserInfo.GetStageScore(stage));

				if(stage == SaveStage)
				{
					CurrentScroll_Pos();
					SaveStageTrans = pannelButton;
					SetCurrent_Pos(stage, pannelButton);
				}

				// The purple overlay is switched on for every button and stays only on stages
				// above Puzzle_Max_Stage.
				if(stage <= UserInfo.Puzzle_Max_Stage)
				{
					pannelButton.Find("StageButton_Purple").gameObject.SetActive(false);
				}
			}
		}
	}

	void CurrentScroll_Pos()
	{
		// Each stage within its 100-stage page moves the scroll by 0.01, less 0.025 and clamped at
		// 0. For example, stage 150 gives 0.5 - 0.025 = 0.475, so the position is 0.525, while
		// stage 1 goes below 0 and scrolls to the top.
		float temp = 0.01f * ((SaveStage - 1) % 100 + 1) - 0.025f;
		if(temp < 0)
		{
			temp = 0;
		}

		Scroll.verticalNormalizedPosition = 1 - temp;
	}

	void SetCurrent_Pos(int stage, Transform temp)
	{
		if(!MagicCircle.gameObject.activeSelf)
		{
			MagicCircle.gameObject.SetActive(true);
		}

		if(!SD.gameObject.activeSelf)
		{
			SD.gameObject.SetActive(true);
		}

		// Reparenting makes the markers follow the button. Sibling index 0 draws the circle behind
		// the button's other children.
		MagicCircle.parent = temp;
		MagicCircle.localPosition = Vector3.zero;
		MagicCircle.localScale = new Vector3(1f, 0.46f);
		MagicCircle.SetSiblingIndex(0);

		SD.transform.parent = temp;
		SD.transform.localPosition = new Vector3(0, 95);
		SD.transform.localScale = new Vector3(2, 2, 0);
		// The SD sprite is reloaded from Resources by the character's sd name on every call.
		SD.sprite = Resources.Load<Sprite>(string.Format("Image/SelectStageSD/{0}", DB.Get_Character_sd_name(UserInfo.User_RepCharacter)));
	}

	public void OnClick_Page(GameObject obj)
	{
		Debug.Log("OnClick_Page : " + obj.name);
		Scroll.verticalNormalizedPosition = 1;

		switch (obj.name)
		{
			case "Button_Page_1":
				SetStage();
				break;
			case "Button_Page_2":
				SetStage(100);
				break;
			case "Button_Page_3":
				SetStage(200);
				break;
		}
	}

	public void OnClick_ScrollPos(GameObject obj)
	{
		Debug.Log("OnClick_ScrollPos : " + obj.name);

		switch (obj.name)
		{
			case "Button_up":
				Scroll.verticalNormalizedPosition = 1;
				break;
			case "Button_now":
				int tap_num = 0;

				// Stages 101–200 map to offset 100 and 201–300 to offset 200. Anything else,
				// including stage 100, uses offset 0.
				if(SaveStage > 100 && SaveStage <= 200)
				{
					tap_num = 100;
				}
				else if(SaveStage > 200 && SaveStage <= 300)
				{
					tap_num = 200;
				}

				SetStage(tap_num);
				break;
			case "Button_down":
				Scroll.verticalNormalizedPosition = 0;
				break;

		}
	}

	public void OnClick_Stage(GameObject obj)
	{
		Debug.Log("OnClick_Stage : " + obj.name);

		// Works because SetStage names each stage button after its stage number.
		int stage = int.Parse(obj.name);

		// Stages above Puzzle_Max_Stage do nothing on click.
		if(stage <= UserInfo.Puzzle_Max_Stage)
		{
			// 선택했을 때 선택된 스테이지로 이동하는것
			SetCurrent_Pos(stage, obj.transform);
			
			DataBox.Message_NoneTitle(string.Format(DB.Get_DBText(293),stage), 
			()=>
				{
					UserInfo.Puzzle_Select_Stage = stage;
					GameObject.Find("Canvas_ReadyPuzzle").GetComponent<Puzzle_ReadyStage>().SetPuzzleReady();
					OnClick_Close();
				}, () =>
				{
					// The markers go back only if the saved button still carries the saved number,
					// meaning its page is shown. Otherwise they are hidden.
					if(SaveStageTrans != null && SaveStageTrans.name == SaveStage.ToString())
					{
						SetCurrent_Pos(SaveStage ,SaveStageTrans);
					}
					else
					{
						MagicCircle.gameObject.SetActive(false);
						SD.gameObject.SetActive(false);
					}
				});
		}
	}
}
