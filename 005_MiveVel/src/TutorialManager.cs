/*
 * Decides, each time a scene loads, whether a tutorial script should start there. The part of the
 * active scene name after the first underscore selects a branch. A progress step stored in
 * PlayerPrefs under "tutorial" picks the Tutorial_Script row that gives the scene and uid for that
 * step. UpdateState advances the step, while one-time tutorials for single scenes use their own
 * PlayerPrefs flags. Starting waits until Tutorial_UI.Instance exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    private string saveKey = "tutorial";
    /// <summary>
    /// Format for the one-time flags of single scenes, e.g. "tutorial_Quest". A stored 1 means that
    /// scene's tutorial has already run.
    /// </summary>
    private string saveKeyScene = "tutorial_{0}";
    public bool OneNotice;

    void Awake()
    {
        Debug.Log("TutorialManager Awake");
        // Paired with the removal in OnDestroy, so a destroyed manager is not called on later
        // loads.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded; //use the events
    }

    public void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        Debug.Log("OnLevelWasLoaded " + scene.name);
        Check_Tutorial();
    }

    public void Check_Tutorial()
    {
        Debug.Log("=======  Check_Tutorial  =======");
        // Takes the second '_'-separated part, e.g. "Scene_Lobby" gives "Lobby". A name with no
        // underscore throws IndexOutOfRangeException.
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Split('_')[1];

        StartCoroutine(Wait_StartTutorial(sceneName));
    }

    public void RefreshTutorial()
    {
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Split('_')[1];

        StartCoroutine(Wait_StartTutorial(sceneName));
    }

    public IEnumerator Wait_StartTutorial(string sceneName)
    {
        Debug.Log("TutorialManager Tutorial_UI.Instance " + Tutorial_UI.Instance);

        // The tutorial UI may be created after this runs, so the start is deferred frame by frame
        // until its Instance is set.
        while (Tutorial_UI.Instance == null)
        {
            yield return null;
        }

        int saveId = PlayerPrefs.GetInt(saveKey);
        // A stored 0, which is also the value read when the key is absent, is treated as step 1.
        if (saveId == 0)
        {
            ++saveId;
            Utils.Tutorial.UpdateState();
        }

        SQLiteQuery qr = DBManager.Instance
            .GET_data(string.Format("select uid, scene from Tutorial_Script where saveid={0}", saveId));
        string scene = null;
        int uid = 0;
        // With no matching row, scene stays null and uid stays 0, so the scene-matching branches
        // below do nothing.
        if (qr.Step())
        {
            scene = qr.GetString("scene");
            uid = qr.GetInteger("uid");
        }

        qr.Release();

        Debug.Log("TutorialManager /" + sceneName + " / " + scene);
        Debug.Log(string.Format("TutorialManager /{0} / {1}", saveId, uid));

        switch (sceneName)
        {
            case "Lobby":
                // Lobby runs only while the row's scene is Lobby, the top puzzle stage is at most
                // 5 and uid is at most 3. Otherwise the flag-gated GLink home call is made at most
                // once per manager instance.
                if (scene == sceneName && UserInfo.Puzzle_Max_Stage <= 5 && uid <= 3)
                {
                    Tutorial_UI.Instance.Start_Script(TutorialData.Scene.Lobby, uid);
                }
                else if (!OneNotice)
                {
					Debug.Log("PLUG");
                    OneNotice = true;
                    if (DB.ShowNaverPlug)
                    {
                        GLink.sharedInstance().executeHome();
                    }
                }
                break;
            case "Puzzle":
                break;
            case "Library":
                if (scene == sceneName && UserInfo.User_Story_UnlockStory <= 1)
                {
                    Tutorial_UI.Instance.Start_Script(TutorialData.Scene.Library, uid);
                }

                break;
            case "Mand":
                // These run once per stored flag, whatever the progress step is, and the flag is
                // set right after starting. AlbumMand uses the Sd script set.
                if (PlayerPrefs.GetInt(string.Format(saveKeyScene, sceneName)) == 0)
                {
                    Tutorial_UI.Instance.Start_Script(TutorialData.Scene.Mand, uid);
                    PlayerPrefs.SetInt(string.Format(saveKeyScene, sceneName), 1);
                }
                break;
            case "AlbumMand":
                if (PlayerPrefs.GetInt(string.Format(saveKeyScene, sceneName)) == 0)
                {
                    Tutorial_UI.Instance.Start_Script(TutorialData.Scene.Sd, uid);
                    PlayerPrefs.SetInt(string.Format(saveKeyScene, sceneName), 1);
                }

                break;
            case "Quest":
                if (PlayerPrefs.GetInt(string.Format(saveKeyScene, sceneName)) == 0)
                {
                    Tutorial_UI.Instance.Start_Script(TutorialData.Scene.Quest, uid);
                    PlayerPrefs.SetInt(string.Format(saveKeyScene, sceneName), 1);
                }
                break;
            default:
                break;
        }

        yield return null;
    }

    public void UpdateState()
    {
        // Advances the stored step by one, e.g. 0 becomes 1.
        int saveId = PlayerPrefs.GetInt(saveKey);
        PlayerPrefs.SetInt(saveKey, saveId + 1);
        Debug.Log("TutorialManager SetInt " + (saveId + 1));
    }

    void OnDestroy()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
