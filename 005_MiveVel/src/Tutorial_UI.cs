/*
 * Runs a tutorial as a queue of actions chosen by scene and uid. Start_Script builds the queue in
 * AddActions and runs its head. PlayActions pops and invokes one action at a time, and deactivates
 * the object when the queue is empty. The queue advances from three places: TutorialTextPlayer
 * calls PlayActions after a script's last line, OnClick_Finger calls it when the marked control is
 * tapped, and some actions call it themselves to chain straight on. The RocateFinger methods find
 * UI objects by fixed hierarchy paths and set a TutorialFinger's Goal to follow them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_UI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. TutorialManager polls it, and TutorialTextPlayer uses it to continue the
	/// queue.
	/// </summary>
	public static Tutorial_UI Instance;

	public TutorialTextPlayer TextPlayer;
    public TutorialFinger Finger;
    public TutorialFinger Finger2;

    private TutorialData.Scene currentScene;

	private List<System.Action> actions;


    void Awake()
	{
		Instance = this;

		var canvas = GetComponent<Canvas>();
		if (canvas != null)
		{
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = "UI_2";
		}
	}

	public void Start_Script(TutorialData.Scene scene, int uid = 0)
	{
        Debug.Log("Start_Script " + uid);
		
        currentScene = scene;
		gameObject.SetActive(true);

        AddActions(uid);

        PlayActions();
	}

    private void AddActions(int uid = 0)
    {
        // Each call replaces the queue, so a running sequence is dropped. A scene and uid with no
        // case leave the queue empty, and the first PlayActions hides the UI.
        actions = new List<System.Action>();
        switch (currentScene)
        {
            case TutorialData.Scene.Lobby:
                switch (uid)
                {
					case 1:
						actions.Add (() => 
						{
							PlayScript(1);
						});

						actions.Add (() => 
						{
							RocateFinger_Puzzle ();
						});

						// The ready-stage popup must exist before RocateFinger_PuzzleStart
						// searches for Canvas_ReadyPuzzle, so it is created here and the queue
						// moves straight on.
						actions.Add (() => 
						{
							Const.Prefabs.ReadyPuzzle.InstantiateFromResources();

							PlayActions();
						});

						actions.Add (() => 
						{
							PlayScript(2);
						});

						actions.Add (() => 
						{
							RocateFinger_PuzzleStart ();
						});

                        actions.Add (() => 
						{
							Utils.Tutorial.UpdateState();

							// The last step records progress and then presses Play on the popup
							// itself.
							GameObject.Find("Canvas_ReadyPuzzle").GetComponentInChildren<Puzzle_ReadyStage>().OnClick_Play();
						});

						break;
                    case 3:
                        actions.Add(() =>
                        {
                            Utils.Tutorial.UpdateState();
                            PlayScript(3);
                        });
                        actions.Add(() =>
                        {
                            // Sets Utils.Tutorial.OneNotice before the flag-gated GLink home call.
                            Utils.Tutorial.OneNotice = true;
                            if (DB.ShowNaverPlug)
                            {
                                GLink.sharedInstance().executeHome();
                            }
                        });
                        break;
                }
                break;
            case TutorialData.Scene.Puzzle:

                //최초 스테이지
                if (UserInfo.Puzzle_Max_Stage == 1)
                {
					// On the first stage, script 0 plays. The next step only calls PlayActions, so
					// it passes straight to the puzzle animation. Script 1 then leads to the
					// Library button and the scene load.
					actions.Add(() =>
					{
						Utils.Tutorial.UpdateState();
						PlayScript(0);
					});

					actions.Add(() =>
					{
						PlayActions();
					});

					actions.Add(() =>
					{
						PuzzleTutorial.Instance.Tutorial_Ani();
					});

					actions.Add(() =>
					{
						Utils.Tutorial.UpdateState();
						PlayScript(1);
					});

					actions.Add(() =>
					{
						RocateFinger_Goto_Library();
					});

					actions.Add(() =>
					{
						LoadScene(LoadSceneManager.Scene.Scene_Library);
					});
                }
				else
				{
					actions.Add(() =>
					{
						// Later stages use the stage number as the script uid, e.g. stage 3 plays
						// script 3, followed by the puzzle animation.
						PlayScript(UserInfo.Puzzle_Max_Stage);
					});

					actions.Add(() =>
					{
						PlayActions();
					});

					actions.Add(() =>
					{
						PuzzleTutorial.Instance.Tutorial_Ani();
					});
				}

                break;

            case TutorialData.Scene.Library:
                // uid 1 walks through selecting and opening the first story. uid 2 points Finger2
                // at the close button and returns to the lobby.
                switch (uid)
                {
                    case 1:
                        actions.Add(() =>
                        {
                            PlayScript(1);
                        });

                        actions.Add(() =>
                        {
                            RocateFinger_SelectStory();
                        });
                        actions.Add(() =>
                        {
                            AskOpenStory();
                        });

                        actions.Add(() =>
                        {
                            RocateFinger_OpenStory();
                        });
                        actions.Add(() =>
                        {
                            Utils.Tutorial.UpdateState();
                            OpenStory();
                        });

                        break;

                    case 2:
                        actions.Add(() =>
                        {
                            PlayScript(2);
                        });

                        actions.Add(() =>
                        {
                            RocateFinger_CloseLibrary();
                        });
                        actions.Add(() =>
                        {
                            Utils.Tutorial.UpdateState();
                            LoadScene(LoadSceneManager.Scene.Scene_Lobby);
                        });
                        break;
                }


                break;

            case TutorialData.Scene.Mand:
                actions.Add(() => { PlayScript(1); });
                break;
            case TutorialData.Scene.Sd:
                actions.Add(() => { PlayScript(1); });
                break;
            case TutorialData.Scene.Quest:
                actions.Add(() => { PlayScript(1); });
                break;
            default:
                break;
        }

    }

	public void PlayActions()
	{
		// A null queue means Start_Script has not run yet. Each action is removed before it runs,
		// so an action that calls PlayActions itself moves on to the following one.
		if (actions == null)
		{
			return;
		}

		Debug.Log("PlayActions : " + actions.Count);
		if (actions.Count > 0)
		{
			var action = actions[0];
			actions.RemoveAt(0);

			action();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void OnClick_Finger() 
	{
		Debug.Log("OnClick_Finger");

		// Hides both fingers, so no finger stays on a control after the step it marked.
		Finger.gameObject.SetActive(false);
        Finger2.gameObject.SetActive(false);

		PlayActions();
	}

	private void Instantiate(Const.Prefabs pref)
	{
		// Loads "Prefabs_UI/" plus the prefab's description from Resources, places it at the
		// origin and continues the queue.
		GameObject prefab = (GameObject)Resources.Load("Prefabs_UI/" + pref.GetDescription());
		Instantiate(prefab, Vector3.zero, Quaternion.identity);
		PlayActions();
	}

	private void LoadScene(LoadSceneManager.Scene scene)
	{
		LoadSceneManager.Instance.LoadScene(scene);
	}

	private void PlayScript(int uid)
	{
        Debug.Log("PlayScript " + uid);
		// The scene enum's name, e.g. "Lobby", is the script key passed to the text player.
		TextPlayer.SetData(currentScene.ToString(), uid);
	}

    private void RocateFinger_Puzzle()
    {
        Finger.gameObject.SetActive(true);
        // GameObject.Find and Transform.Find return null when a path is missing, so each chain
        // like this throws if the UI hierarchy changes.
        var trans = GameObject.Find("Canvas_Lobby").transform.Find("Panel_Menu_Bottom").
            Find("Panel_Vertical_Layout").Find("Button_Puzzle");

        Finger.Goal = trans.gameObject;
    }

	private void RocateFinger_PuzzleStart()
	{
		var trans = GameObject.Find("Canvas_ReadyPuzzle").transform.Find("Popup").
			Find("Bottom_Buttons").Find("Button_Play");

		Finger.Goal = trans.gameObject;
        Finger.gameObject.SetActive(true);
	}

    private void RocateFinger_SelectStory()
    {
        // Points at the first child of Panel_Contents, the same item that AskOpenStory clicks.
        Finger.Goal = GameObject.Find("Canvas_Contents").transform.Find("Panel_Contents_layout").
            Find("Panel_Contents").GetChild(0).gameObject;

        Finger.gameObject.SetActive(true);
    }

    private void AskOpenStory()
    {
        var trans = GameObject.Find("Canvas_Contents").transform.Find("Panel_Contents_layout").
            Find("Panel_Contents").GetChild(0);

        // Clicks the first story item in code and continues at once, so the next step can point at
        // the Open button in Canvas_OpenStory.
        trans.GetComponent<Story_Item_UI>().OnClick_Story_Item();
        PlayActions();

    }

    private void RocateFinger_OpenStory()
    {
        Debug.Log("RocateFinger_OpenStory");
        var trans = GameObject.Find("Canvas_OpenStory").transform.Find("Panel_Window").Find("Buttons").Find("Open");

        Finger.Goal = trans.gameObject;
        Finger.gameObject.SetActive(true);
    }

    private void OpenStory()
    {
        GameObject obj = GameObject.Find("Canvas_OpenStory");

        obj.GetComponent<OpenStory_UI>().OnClick_Open();
    }

    private void RocateFinger_CloseLibrary()
    {
        var trans = GameObject.Find("Canvas_Library").transform.Find("Panel_UI").Find("Group_Top").Find("Button_Close");

        // Uses Finger2 rather than Finger; OnClick_Finger hides both.
        Finger2.Goal = trans.gameObject;
        Finger2.gameObject.SetActive(true);
    }

	private void RocateFinger_Goto_Library()
	{
		var trans = GameObject.Find("Canvas_PuzzlePopups").transform.Find("Panel_StageClear").Find("Popup")
							.Find("Panel_Buttons").Find("Button_library");

		Finger.Goal = trans.gameObject;
        Finger.gameObject.SetActive(true);
	}
}
