/*
 * Each frame, spawns a touch effect under this object wherever the primary button or touch goes
 * down, and handles the Escape key. An open popup is closed first; otherwise the active scene
 * decides whether to pause the puzzle, ask to quit the game, or ignore the key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Globalinputeventhandler : MonoBehaviour {
	private void Awake()
	{
		this.touch = Resources.Load<Transform>("Prefabs_UI/fx_touch");
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The instance is parented before it is positioned, so the world point below is
			// applied as an offset from this object.
			Transform transform = UnityEngine.Object.Instantiate<Transform>(this.touch, Vector3.zero, Quaternion.identity);
			transform.parent = this.transform;
			Vector2 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.localPosition = v;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("----------- Back -----------");
			// Popups take priority: each press closes one popup and returns before any scene
			// handling.
			if (DataBox.PopUp_Count() != 0)
			{
				DataBox.PopUp_Close(false);
				return;
			}
			Scene activeScene = SceneManager.GetActiveScene();
			string name = activeScene.name;
			if (name != null)
			{
				if (name == "Scene_Puzzle")
				{
					Debug.Log("Globalinputeventhandler : Scene_Puzzle");
					DataBox.Excute_ExternalEventCommand_UI<Puzzle_Pause.ApplicationQuit>(default(Puzzle_Pause.ApplicationQuit));
					return;
				}
				if (name == "Scene_Library")
				{
					return;
				}
				if (name == "Scene_Lobby")
				{
					DataBox.Message_Ask_GameQuit(delegate()
					{
						Application.Quit();
					});
					return;
				}
				if (name == "Scene_Logo")
				{
					return;
				}
			}
			Debug.Log("Globalinputeventhandler : None");
		}
	}

	private Transform touch;
}
