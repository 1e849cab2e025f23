/*
 * Moves between scenes behind a full-screen overlay. LoadScene stores the target, sets up the
 * overlay and fades it in. The fade's callback, Loading_Start, runs Loading_Scene. It loads
 * Scene_Empty and waits for it, clears popups, loads the target and waits again. Then it fades out
 * to Loading_Ended, which hides the overlay. Scene names come from the Description attributes of
 * the Scene enum. The class also shows a random tip from the database and toggles separate loading
 * and spinner panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// 이 클래스는 앱 실행 후 단 하나만 존재해야하므로 유니티의 Start 에 'DontDestroyOnLoad' 를 달아주었음
/// </summary>
public class LoadSceneManager : MonoBehaviour
{
    /// <summary>
    /// Alpha values given to the fade: fading in runs from 0 to 1, fading out from 1 to 0.
    /// </summary>
    float Color_out = 0f;
    float Color_in = 1f;
    public static LoadSceneManager Instance;
    public GameObject Panel_Root;
    FadeInOut Panel_Fade;

    public Animator Anim_Loading;
    private readonly string Anim_Key = "IsRunning";
    public GameObject Group_Tip;
    public Text Tip_Text;
    public Image Tip_Image;
    /// <summary>
    /// Set in LoadScene for each load; the animator flag is toggled only when this is true.
    /// </summary>
    bool IsLoadingAnim_Enable;

    int gate_no = 0;
    bool IsWorking = false;

    // 전역에서 쓰일 팝업창 레퍼런스
    public GameObject Panel_Loading;
    public GameObject Panel_Loading_Spinner;

    /// <summary>
    /// Target scene name, read by Loading_Scene after the fade-in ends.
    /// </summary>
    string mSceneName;

    public enum Scene
    {
        [System.ComponentModel.Description("Scene_Logo")]
        Scene_Logo,

        [System.ComponentModel.Description("Scene_Update")]
        Scene_Update,

        [System.ComponentModel.Description("Scene_Title")]
        Scene_Title,

        [System.ComponentModel.Description("Scene_Lobby")]
        Scene_Lobby,

        [System.ComponentModel.Description("Scene_Library")]
        Scene_Library,

        [System.ComponentModel.Description("Scene_Puzzle")]
        Scene_Puzzle,

        [System.ComponentModel.Description("Scene_Empty")]
        Scene_Empty,

        [System.ComponentModel.Description("Scene_Mand")]
        Scene_Mand,

        [System.ComponentModel.Description("Scene_AlbumMand")]
        Scene_AlbumMand,

        [System.ComponentModel.Description("Scene_AlbumIllust")]
        Scene_AlbumIllust,

        [System.ComponentModel.Description("Scene_IOS")]
        Scene_IOS,
    }

    /// <summary>
    /// Panel_Fade is cached here, so LoadScene must not run before Start.
    /// </summary>
    void Start()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        Panel_Fade = Panel_Root.GetComponent<FadeInOut>();
    }

    public void LoadScene(LoadSceneManager.Scene scene_code)
    {
        Debug.Log(mSceneName +" -> "+ scene_code.GetDescription());
        LoadScene(scene_code.GetDescription());
    }
    /// <summary>
    /// Scene_Update gets a black overlay with no animation or tip. Scene_IOS shows an
    /// account-deletion text and returns before any fade or load, so the overlay stays up. Every
    /// other scene shows the animation and a random tip.
    /// </summary>
    public void LoadScene(string scene_name)
    {
        Panel_Root.SetActive(true);
        mSceneName = scene_name;

        if (mSceneName == Scene.Scene_Update.GetDescription())
        {
            Panel_Root.GetComponent<Image>().color = Color.black;

            IsLoadingAnim_Enable = false;
            Anim_Loading.gameObject.SetActive(false);
            Group_Tip.gameObject.SetActive(false);
        }
        else if (mSceneName == Scene.Scene_IOS.GetDescription())
        {
            IsLoadingAnim_Enable = false;
            Anim_Loading.gameObject.SetActive(false);
            Group_Tip.gameObject.SetActive(true);
            Print_Text_DeleteAccount_ios();
            return;
        }
        else
        {
            IsLoadingAnim_Enable = true;
            Anim_Loading.gameObject.SetActive(true);
            Group_Tip.gameObject.SetActive(true);
            Print_Loading();
        }

        // Fades the overlay from Color_out to Color_in and calls Loading_Start when done.
        Panel_Fade.Init_Set_and_Play(0f, 0.1f, 0f, 0f, Color_out, Color_in, Loading_Start);
    }

    /// <summary>
    /// Skips the overlay: resets the DataBox and UserInfo instances, then loads Scene_Update
    /// directly.
    /// </summary>
    public void LoadScene_Immediately_toTitle()
    {
        Debug.Log(mSceneName + " -> " + Scene.Scene_Update.GetDescription());

        DataBox.Reset_instance(); UserInfo.Reset_instance();
        SceneManager.LoadScene(Scene.Scene_Update.GetDescription());
    }

    void Loading_Start()
    {
        Debug.Log("LoadSceneManager : Scene Loading_Start");

        if (IsLoadingAnim_Enable)
        {
            Anim_Loading.SetBool(Anim_Key, true);
        }

        Debug.Log("LoadSceneManager : Scene Loading_Start 1");

        StartCoroutine(Loading_Scene());
    }

    IEnumerator Loading_Scene()
    {
        Debug.Log("LoadSceneManager : Scene Loading_Start 2");

        SceneManager.LoadScene(Scene.Scene_Empty.GetDescription());

        Debug.Log("LoadSceneManager : Scene Loading_Start 3");

        // SceneManager.LoadScene finishes on a later frame, so the active scene name is checked
        // every frame.
        while (!SceneManager.GetActiveScene().name.Equals(Scene.Scene_Empty.GetDescription()))
        {
            yield return null;
        }
        Debug.Log("Loading_Scene 1");

        Debug.Log("Loading_Scene 2");
        DataBox.Popup_Empty();

        // The target loads only after Scene_Empty is active and popups are cleared.
        SceneManager.LoadScene(mSceneName);

        while (!SceneManager.GetActiveScene().name.Equals(mSceneName))
        {
            yield return null;
        }
        Debug.Log("LoadSceneManager : Loaded Scene is done.");

        // Arriving in Scene_Lobby restarts the server time request.
        if (SceneManager.GetActiveScene().name.Equals(Scene.Scene_Lobby.GetDescription()))
        {
            DataBox.Server_GetServerTime.Reset (HandleAction_ServerTime);
        }

        Panel_Fade.Init_Set_and_Play(0f, 0f, 0f, 0.1f, Color_in, Color_out, Loading_Ended);
    }

    void Loading_Ended()
    {        
        Debug.Log("LoadSceneManager : Scene Loading_Ended");

        if (IsLoadingAnim_Enable)
        {
            Anim_Loading.SetBool(Anim_Key, false);
        }

        Panel_Root.SetActive(false);
        // Restores the white colour that the Scene_Update path replaces with black.
        Panel_Root.GetComponent<Image>().color = Color.white;
    }

    void HandleAction_ServerTime(bool IsSuccess)
    {
        gate_no++;

        IsWorking = false;
    }

    /// <summary>
    /// Counts the loading_tip rows and picks a random index below that count. It then resets the
    /// query and steps index + 1 times, so with 5 rows and index 2 it shows the third tip. An
    /// image_name containing "-" hides the image; any other name loads Loading_tip/&lt;name&gt;
    /// from Resources.
    /// </summary>
    public void Print_Loading()
    {
        SQLiteQuery qr = DBManager.Instance.GET_data("select * from loading_tip");
        int current_limit = 0;
        while (qr.Step())
        {
            current_limit++;
        }

        current_limit = UnityEngine.Random.Range(0, current_limit);
        qr.Reset();

        while (current_limit >= 0)
        {
            qr.Step();
            current_limit--;
        }

        Tip_Text.text = qr.GetString("text");
        string image_name = qr.GetString("image_name");

        if (image_name.Contains("-"))
        {
            Tip_Image.gameObject.SetActive (false);
        }
        else
        {
            Tip_Image.gameObject.SetActive(true);
            Tip_Image.sprite = Resources.Load<Sprite>(string.Format("Loading_tip/{0}", image_name)); 
        }
        
        qr.Release();
        Group_Tip.GetComponent<VerticalLayoutGroup>().enabled = true;
    }

    void Print_Text_DeleteAccount_ios()
    {
        Tip_Image.gameObject.SetActive(false);

        // Shows database text 255 alone, without an image, in larger bold centred type.
        Tip_Text.text = DB.Get_DBText(255);
        Tip_Text.color = Color.magenta;
        Tip_Text.alignment = TextAnchor.MiddleCenter;
        Tip_Text.fontSize = 35;
        Tip_Text.fontStyle = FontStyle.Bold;
    }

    /// <summary>
    /// Shows a random db_tip entry every real-time second until the coroutine is stopped; real time
    /// keeps it going when timeScale is zero.
    /// </summary>
    IEnumerator Loading_Tip()
    {
        SQLiteQuery qr = DBManager.Instance.GET_data("select text from db_tip");
        
        List<string> tips = new List<string>();
        while (qr.Step())
        {
            tips.Add(qr.GetString("text"));
        }
        qr.Release();

        while (true)
        {
            Tip_Text.text = tips[UnityEngine.Random.Range(0, tips.Count)];
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    /// <summary>
    /// Clears popups and unloads the bundles AssetBundle_Manager marks as unloadable.
    /// </summary>
    void Dispose_SceneResources()
    {
        DataBox.Popup_Empty();

        AssetBundle_Manager.instance.UnloadAssetBundle_EnableUnloaded_List();
    }

    /// <summary>
    /// Shows the notice without a title and quits the application when its callback runs.
    /// </summary>
    public void Server_Notice(string notice)
    {
        DataBox.Message_NoneTitle(notice, () =>
        {
            Application.Quit();            
        });
    }

    /// <summary>
    /// These show or hide the loading and spinner panels directly, with no fade or scene change.
    /// </summary>
    public void Loading_On()
    {
        Debug.Log("LoadSceneManager : Instant Loading_On");
        Panel_Loading.SetActive(true);
    }
    public void Loading_Off()
    {
        Debug.Log("LoadSceneManager : Instant Loading_Off");

        Panel_Loading.SetActive(false);
    }
    public void Loading_Spinner_On()
    {
        Debug.Log("LoadSceneManager : Instant Loading_On");
        Panel_Loading_Spinner.SetActive(true);
    }
    public void Loading_Spinner_Off()
    {
        Debug.Log("LoadSceneManager : Instant Loading_Off");
        Panel_Loading_Spinner.SetActive(false);
    }
}
