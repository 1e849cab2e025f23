using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;

#if FACEBOOK
using Facebook.Unity;
#endif

public class Title_UI : UI_Component_Base
{
    public Text Text_ClientVersion;
    public Text Text_ContentsVersion;

    public GameObject Fade_GameStartButton;
    public GameObject Btn_Start;
    public GameObject BG_Day;
    public GameObject BG_Night;
    public Image Image_Bg_Night, Image_Bg_Day;
    public Image Title_Petito;
    public Text Text_Ask;
    public Text Text_MoreGame;

    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        communicator.Regist<Title_Intro>(Handle);
        communicator.Regist<Title_Enable_StartButton>(Handle);

        Fade_GameStartButton.SetActive(false);

        Btn_Start.GetComponent<Button>().enabled = false;
    }
    
    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        communicator.UnRegist<Title_Intro>(Handle);
        communicator.UnRegist<Title_Enable_StartButton>(Handle);
    }

    #region Click_Event

    public override void OnClick_Close()
    {
    }

    public class Title_Intro : OwlLibForUnity.EventUtil.EventCommandObject<Title_Intro>
    {
    }
    void Handle(Title_Intro command)
    {
        if (DataBox.DEV_DATA.Enable_TestMode)
        {
            if (DB.Is_iOS_Review)
            {
                Text_ClientVersion.text = $"Client ver {Application.version} Syderex";
            }
            else
            {
                Text_ClientVersion.text = $"Client ver {Application.version} Test";
            }
        }
        else if (DB.Is_iOS_Review)
        {
            Text_ClientVersion.text = $"Client ver {Application.version} Syderex";
        }
        else
        {
            Text_ClientVersion.text = $"Client ver {Application.version}";
        }

        string key = PlayerPrefs.GetString(Const.User_Key.Language.GetDescription());
        
        Title_Petito.sprite = Resources.Load<Sprite>(string.Format("Image/Title/Title_{0}", key));

        Text_Ask.text = StringIncluded.Strings[4];
        Text_MoreGame.text = StringIncluded.Strings[5];
        Text_ContentsVersion.text = string.Format("Contents ver {0}", DataBox.Current_ContentsVersion);

        Game_Ready(true);
        Reset_Background();
    }

    #region GoGo_Scene
    public void Game_Ready (bool isSuccess)
    {
        if (isSuccess == false)
        {
            DataBox.Message_Error_Goto_UpdateScene((int)Game_Resource_Verify_Error.Title_Game_Ready_Error);
        }
    }

    void Reset_Background()
    {
        string file_name = DataBox.LoadLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription());
        Debug.Log("rep_name : " + file_name);

        if ( string.IsNullOrEmpty(file_name) )
        {
            Image_Bg_Day.gameObject.SetActive(false);
            Image_Bg_Night.gameObject.SetActive(false);
            BG_Day.SetActive ( DateTime.Now.Hour >= 6 && DateTime.Now.Hour < 18 );
            BG_Night.SetActive(!BG_Day.activeSelf);
        }
        else
        {
            string path = DB.Get_Illust_Filepath(file_name);

            if (DateTime.Now.Hour >= 6
                && DateTime.Now.Hour < 18)
            {
                Image_Bg_Day.gameObject.SetActive(true);
                Image_Bg_Night.gameObject.SetActive(false);
                ImageDownloader downloader = Image_Bg_Day.gameObject.AddComponent<ImageDownloader>();
                downloader.Load_Image_FileSize((spr, res) => SetTexture_Background(spr, res), path);
            }
            else
            {
                Image_Bg_Day.gameObject.SetActive(false);
                Image_Bg_Night.gameObject.SetActive(true);

                ImageDownloader downloader = Image_Bg_Night.gameObject.AddComponent<ImageDownloader>();
                downloader.Load_Image_FileSize((spr, res) => SetTexture_Background(spr, res), path);
            }

            BG_Day.SetActive(false);
            BG_Night.SetActive(false);
        }
    }

    void SetTexture_Background (Sprite sprite, ImageDownloader.RESULT result)
    {
        if (result == ImageDownloader.RESULT.SUCESS)
        {
            Image_Bg_Day.sprite = sprite;
            Image_Bg_Night.sprite = sprite;
        }
    }

    public class Title_Enable_StartButton : OwlLibForUnity.EventUtil.EventCommandObject<Title_Enable_StartButton>
    {
    }
    void Handle(Title_Enable_StartButton command)
    {
        Fade_GameStartButton.SetActive(true);
        Btn_Start.GetComponent<Button>().enabled = true;
    }

    public void OnClick_Start()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        Btn_Start.GetComponent<Button>().enabled = false;
        SoundManager.instance.PreLoad_Voice(() => {
            StartCoroutine(co_Start());
        });
    }

    IEnumerator co_Start()
    {
        string startVoice = string.Format("title_{0}", UnityEngine.Random.Range(1, 7));
        try
        {
            SoundManager.instance.Voice_Play(startVoice);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

        yield return new WaitForSeconds(1.0f);

        if (PlayerPrefs.HasKey("Opening") == false && UserInfo.Puzzle_Max_Stage == 1)
        {
            while (SoundManager.instance.IsVoicePlaying())
            {
                yield return null;
            }

            PlayerPrefs.SetInt("Opening", 1);

            GameObject obj = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Opening);

            obj.GetComponent<Opening_UI>().OnEndOpening = () => {
                LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
            };
        }
        else
        {
            LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
        }
    }

    public void OnClick_Ask()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        var text = DB.Get_DBSetting(Const.GameSetting_Key.Contact_page_new.GetDescription());

        text = string.Format(text, Uri.EscapeDataString(UserInfo.User_SVKey ?? string.Empty), Uri.EscapeDataString(UserInfo.User_Nickname ?? string.Empty), Uri.EscapeDataString(Application.version ?? string.Empty), Uri.EscapeDataString(SystemInfo.operatingSystem ?? string.Empty));

        Application.OpenURL(text);
    }
    public void OnClick_MoreGame()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        switch (DataBox.Get_DeviceCode())
        {
            case Petito_Share.Petito_Enum.DeviceTypes.ANDROID:
                Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=ko");
                break;
            case Petito_Share.Petito_Enum.DeviceTypes.IOS:
                Application.OpenURL("https://itunes.apple.com/kr/developer/example-developer/id000000000?mt=8");
                break;
        }
    }
    #endregion
    #endregion
}
