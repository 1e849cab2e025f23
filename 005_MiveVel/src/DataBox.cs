/*
 * DataBox is a static front for one private instance that wires up the game's core services and
 * holds shared settings. Initialize_DataBox has to run first. It creates the control, UI, version,
 * input and timer components. It loads encrypted project settings into DEV_DATA, then picks the
 * test or live server URLs from them. The message helpers wrap text from DB into popup commands
 * and send them through the UI communicator of CL_handler, so they fail before initialization. A
 * static dictionary of grouped close actions lets popups be closed in last-opened order, either
 * one at a time or a whole group at once.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using System.Xml.Serialization;
using Extensions = SmallFeature_Extensions;

 /// <summary>
 /// Every static URL and handler accessor reads the private static instance. Replacing that
 /// instance clears those values, but the purely static fields (DEV_DATA, timers, version checker,
 /// popup stack) keep their values.
 /// </summary>
 public class DataBox
{
    // -------------------------------------------------------------- UI (Observer = View)
    // -- This Manage As All UI . transfer UI_Global to UI_Handler
    private UI_Event_Manager _UI_handler;
    /// <summary>
    /// Logs an error when unset but still returns null, so any chained call on the result throws a
    /// NullReferenceException.
    /// </summary>
    public static UI_Event_Manager UI_handler
    {
        get
        {
            if (instance._UI_handler == null) Debug.LogError("UI_Manager : IS NOT INITIALIZED.");
            return instance._UI_handler;
        }
    }
    // -------------------------------------------------------------- CL (Command, Model)
    // -- This Manager As All Control. extend UI_Handler
    private CL_Event_Manager _CL_handler;
    /// <summary>
    /// Unlike UI_handler, this only logs at normal level before returning null. Every message and
    /// command helper below dereferences it, so they all need Initialize_DataBox to have run.
    /// </summary>
    public static CL_Event_Manager CL_handler
    {
        get
        {
            if (instance._CL_handler == null)
                Debug.Log("DataBox........... CL_handler instance is null.");
            return instance._CL_handler;
        }
    }
    // -------------------------------------------------------------- Event Commander

    public static void Excute_ExternalEventCommand_CL<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : OwlLibForUnity.EventUtil.EventCommandObject<EVENT_COMMAND_TYPE>
    {
        Debug.Log("Excute_ExternalEventCommand_CL");
        // Sends the command through the CL communicator, which is reached through CL_handler.
        CL_handler.Get_CL_communicator().ExecuteCommand<EVENT_COMMAND_TYPE>(command);
    }
    public static void Excute_ExternalEventCommand_UI<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : OwlLibForUnity.EventUtil.EventCommandObject<EVENT_COMMAND_TYPE>
    {
        // Despite the method name, the route still goes through CL_handler, but to its UI
        // communicator.
        CL_handler.Get_UI_communicator().ExecuteCommand<EVENT_COMMAND_TYPE>(command);
    }
    // -------------------------------------------------------------- Instance
    private static DataBox instance = new DataBox();
    /// <summary>
    /// Guards Initialize_DataBox against running twice. It is set to true only at the very end of a
    /// successful run.
    /// </summary>
    private static bool IsInitialize = false;
    //  -------------------
    //   Timer
    //  ------------------
    public static Server_Timer Server_GetServerTime;

    // -------------------------------------------------------------- Initialize
    public static void Reset_instance()
    {        
        // The new instance drops the handler references and the three URL fields. GameObjects
        // created by an earlier Initialize_DataBox are not destroyed here, so initializing again
        // adds a second set of containers.
        instance = new DataBox();
        IsInitialize = false;
    }
    public static void Initialize_DataBox()
    {
        // A repeated call returns before creating any GameObject, so the containers exist once per
        // initialization.
        if (IsInitialize)
        {
            Debug.Log("DataBox : Already Initialize.");
            return;
        }
        // -- Core Script Container
        GameObject subobj = new GameObject("CL_Container");
        // CL_Event_Manager is created first because the UI handler is looked up on the same
        // GameObject on the next line.
        instance._CL_handler = subobj.AddComponent<CL_Event_Manager>();
        // This GetComponent runs right after AddComponent, so it finds a UI_Event_Manager only if
        // one is already on CL_Container by then. If none is there, UI_handler stays null.
        instance._UI_handler = instance._CL_handler.GetComponent<UI_Event_Manager>();
        // ------------------------------------
        subobj = new GameObject("UI_Container");
        // UI_Global gets its own container, which is not marked DontDestroyOnLoad here.
        subobj.AddComponent<UI_Global>();

        // 데이타박스 로드시 프로젝트 설정 및 패스 로드 작업
        Load_Data();

        // Checked after Load_Data, just before the version, input and timer objects are created.
        bool is_communicator = CL_handler.Get_UI_communicator() != null;
        if (is_communicator == false)
            Debug.LogError("DataBox : Not Initialized Event Communicator.");


        //VersionChecker
        subobj = new GameObject("_DataBox");
        // The static _VersionChecker set here is what every VersionCheck_ method calls into.
        // Before this line they throw a NullReferenceException.
        _VersionChecker = subobj.AddComponent<VersionChecker>();
        // Only the three service objects below are kept across scene loads. The CL and UI
        // containers are not.
        UnityEngine.Object.DontDestroyOnLoad(subobj);
        //Globalinputeventhandler
        subobj = new GameObject("_Globalinputeventhandler");
        subobj.AddComponent<Globalinputeventhandler>();
        UnityEngine.Object.DontDestroyOnLoad(subobj);
        //Server_Timer
        subobj = new GameObject("_Server_Timer");
        Server_GetServerTime = subobj.AddComponent<Server_Timer>();
        UnityEngine.Object.DontDestroyOnLoad(subobj);


        // 서버 테스트, 라이브 변동
        Choice_Server(DEV_DATA.Enable_TestMode);

        // If anything above throws, for example a missing settings asset, the flag stays false. A
        // retry then builds another set of containers.
        IsInitialize = true;
        Debug.Log("DataBox : Initialize_DataBox.");
    }
    // -------------------------------------------------------------- ServerTime
    public static DateTime Server_Time
    {
        get
        {
            // Before the timer exists, this falls back to the device's local clock in local time.
            if (Server_GetServerTime != null)
                return Server_GetServerTime.Server_Time;
            else
                return DateTime.Now;
        }
    }

    // -------------------------------------------------------------- Setting
    private static string DB_Project_path = "dbp";
    /// <summary>
    /// Stays null until Load_Data runs. Choice_Server reads it directly, so it needs Load_Data to
    /// have been called before.
    /// </summary>
    public static PROJECT_DEV_DATA DEV_DATA;
    /// <summary>
    /// Serializable with public fields is what lets JsonUtility fill this class. JSON keys that are
    /// missing leave defaults: false, null or 0.
    /// </summary>
    [Serializable]
    public class PROJECT_DEV_DATA
    {
        public bool Enable_ServerConnect;
        public bool Enable_TestMode;
        public string SERVER_Game_Test;
        public string SERVER_Game_Live;

        public string SERVER_Resource_Test;
        public string SERVER_Resource_Live;

        public float SERVER_WAIT_LIMIT;
        public string DB_NAME;
        public string DB_ASSET_NAME;
        public string CLIENT_VERSION;
    }

    public static void Load_Data()
    {
        Debug.Log("Load_Data");
        // Resources.Load returns null when no asset with this path exists, and the next line then
        // throws on ta.bytes.
        TextAsset ta = Resources.Load<TextAsset>(DB_Project_path);
        Stream s = new MemoryStream(ta.bytes);
        BinaryFormatter bf = new BinaryFormatter();
        // The asset bytes pass through _BinaryFormatter.File_Decrypt with a BinaryFormatter, and
        // the resulting string is treated as JSON.
        string json = _BinaryFormatter.File_Decrypt<string>(bf, s);
        DEV_DATA = JsonUtility.FromJson<PROJECT_DEV_DATA>(json);
    }

    public static void Choice_Server(bool test)
    {
        // Sets only the game and resource URLs. url_Server_Localizing is left as it was.
        if (test == true)
        {
            Debug.Log("########## Test ###########");
            url_Server_Game = DEV_DATA.SERVER_Game_Test;
            url_Server_Resources = DEV_DATA.SERVER_Resource_Test;
        }
        else
        {
            Debug.Log("########## Live ###########");
            url_Server_Game = DEV_DATA.SERVER_Game_Live;
            url_Server_Resources = DEV_DATA.SERVER_Resource_Live;
            Debug.Log(url_Server_Game);
        }
    }
    //  -------------------------------------------------------------------------
    //      URL
    //  -------------------------------------------------------------------------
    public string url_server_game;
    /// <summary>
    /// Static, so unlike the three instance URL fields below, Reset_instance does not clear it.
    /// </summary>
    public static string language_code;
    /// <summary>
    /// Public instance fields reached only through the static properties below. Keeping them on the
    /// instance is why Reset_instance empties them.
    /// </summary>
    public string url_server_resources;
    public string url_server_localizing;
    public static string url_Server_Game
    {
        get
        {
            return instance.url_server_game;
        }

        set
        {
            instance.url_server_game = value;
        }
    }
    public static string url_Server_Resources
    {
        get
        {
            return instance.url_server_resources;
        }

        set
        {
            instance.url_server_resources = value;
        }
    }
    public static string url_Server_Localizing
    {
        get
        {
            return instance.url_server_localizing;
        }

        set
        {
            instance.url_server_localizing = value;
        }
    }
    
    /// <summary>
    /// Joins the two strings with no separator, so the slash has to come from one side. For
    /// example, "game/" + "login" gives "game/login". If the game URL is still null, C#
    /// concatenation yields just _ajax.
    /// </summary>
    public static string Getting_AjaxCombine(string _ajax)
    {
        string combined_ajax = url_Server_Game + _ajax;
        return combined_ajax;
    }


    //  -------------------------------------------------------------------------
    //      Local DataBase    // 쿠키, 로컬 DB 채우기.
    //  -------------------------------------------------------------------------
    public static void SaveLocal_Prefs<T>(string key, T val)
    {
        // Every local prefs method delegates to _BinaryFormatter by string key. A value is read
        // back by calling LoadLocal_Prefs with the same key.
        _BinaryFormatter.BinarySerialize_Key<T>(val, key);
    }
    public static bool IsExist_Key(string key)
    { 
        return _BinaryFormatter.IsExist_Key(key);
    }
    public static T LoadLocal_Prefs<T>(string key)
    {
        // The type parameter is handed straight to BinaryDeserialize_Key, so it should match the
        // type saved under this key.
        T val = _BinaryFormatter.BinaryDeserialize_Key<T>(key);
        return (T)val;
    }
    public static void DeleteLocal_Prefs(string key)
    {
        _BinaryFormatter.DeleteKey(key);
    }




    //  -------------------------------------------------------------------------
    //       Message System (Popup)
    //  -------------------------------------------------------------------------
    public static void Message_Error_Server(int code)
    {
        // DB text 114 is used as a format string, and the error code fills placeholder {0}.
        string message = String.Format(DB.Get_DBText(114), code);

        Action action = new Action(() =>
        {
            Debug.Log("??????????????");
            // Destroys the HttpManager's GameObject first, then loads the logo scene. The same
            // reset runs in the next two methods.
            GameObject.Destroy(HttpManager.Instance.gameObject);
            UnityEngine.SceneManagement.SceneManager.LoadScene(LoadSceneManager.Scene.Scene_Logo.GetDescription());
        });

        Message_NoneTitle(message, action);
    }

    public static void Message_Error_Server_NotFoundAccount()
    {
        // Fixed text 27 with no formatting. After the popup, control goes back to the logo scene
        // just as in the server error case.
        string message = DB.Get_DBText(27);

        Action action = new Action(() =>
        {
            GameObject.Destroy(HttpManager.Instance.gameObject);
            UnityEngine.SceneManagement.SceneManager.LoadScene(LoadSceneManager.Scene.Scene_Logo.GetDescription());
        });

        Message_NoneTitle(message, action);
    }

    public static void Message_Error_Goto_UpdateScene(int text_no)
    {
        // The caller picks the DB text index. Despite the name, the action below loads the logo
        // scene.
        string message = DB.Get_DBText(text_no);

        Action action = new Action(() =>
        {
            GameObject.Destroy(HttpManager.Instance.gameObject);
            UnityEngine.SceneManagement.SceneManager.LoadScene(LoadSceneManager.Scene.Scene_Logo.GetDescription());
        });

        Message_NoneTitle(message, action);
    }

    // -- MessageBox (Yes & No)
    public static void Message_NoneTitle(string text, Action action)
    {
        // Single-action overload. The UI_MessageBox_NoTitle built here has one action, and every
        // overload below sends its command through the same UI communicator.
        UI_Global.UI_MessageBox_NoTitle _cmd = new UI_Global.UI_MessageBox_NoTitle(text, action);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox_NoTitle>(_cmd);
    }
    public static void Message_NoneTitle(string text, Action y, Action n)
    {
        // Two-action overload that passes separate yes and no callbacks.
        UI_Global.UI_MessageBox_NoTitle _cmd = new UI_Global.UI_MessageBox_NoTitle(text, y, n);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox_NoTitle>(_cmd);
    }
    public static void Message_NoneTitle(string inner_text)
    {
        // Passes a null action, so the box is shown with no callback.
        UI_Global.UI_MessageBox_NoTitle _cmd = new UI_Global.UI_MessageBox_NoTitle(inner_text, null);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox_NoTitle>(_cmd);
    }
    public static void Message_Toast(string inner_text)
    {
        // A toast takes only the text and no callback.
        UI_Global.UI_MessageBox_Toast _cmd = new UI_Global.UI_MessageBox_Toast(inner_text);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox_Toast>(_cmd);
    }
    // -- MessageBox Test (Ok)
    public static void Message_Title_NoneAction(string title, string inner_text)
    {
        // An empty lambda is passed rather than null, so the titled box always gets a callable
        // action.
        Action action = new Action(() => { /* Nothing */ });
        UI_Global.UI_MessageBox _cmd = new UI_Global.UI_MessageBox(title, inner_text, action);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox>(_cmd);
    }
    // -- MessageText (Yes & No)
    public static void Message_TryAgain()
    {
        Message_NoneTitle(DB.Get_DBText(42));
    }
    public static void Message_Ask_GameQuit(Action action)
    {
        string text = DB.Get_DBText(88);
        // On Android the caller's action runs if it is non-null. On any other platform, the editor
        // and desktop included, Application.Unload is called and the action is ignored.
        Action quit = new Action(() => {
            if (DataBox.Get_DeviceCode() == Petito_Share.Petito_Enum.DeviceTypes.ANDROID)
            {
                if (action != null)
                    action();
            }
            else
            {
                Application.Unload();
            }
        });
        // The "no" choice is a non-null action that does nothing, so closing the box has no side
        // effect.
        Action nothing = new Action(() => { });

        UI_Global.UI_MessageBox_NoTitle _cmd = new UI_Global.UI_MessageBox_NoTitle(text, quit, nothing);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox_NoTitle>(_cmd);
    }
    public static void Message_ReTry(int code)
    {
        Message_NoneTitle(String.Format(DB.Get_DBText(125), code));
    }
    public static void Message_Puzzle_Exception(string fake_code)
    {
        // Equivalent to Message_NoneTitle(string) with DB text 131, where fake_code fills {0}.
        UI_Global.UI_MessageBox_NoTitle _cmd = new UI_Global.UI_MessageBox_NoTitle(String.Format(DB.Get_DBText(131), fake_code), null);
        CL_handler.Get_UI_communicator().ExecuteCommand<UI_Global.UI_MessageBox_NoTitle>(_cmd);
    }
    //  -------------------------------------------------------------------------
    //       Device Code
    //  -------------------------------------------------------------------------
    

    public static Petito_Share.Petito_Enum.DeviceTypes Get_DeviceCode()
    {
        // Only iPhone and Android map to real device types. Every other platform, the editor
        // included, returns NONE.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                return Petito_Share.Petito_Enum.DeviceTypes.IOS;
            case RuntimePlatform.Android:
                return Petito_Share.Petito_Enum.DeviceTypes.ANDROID;
            default: // windows, macos, linux
                return Petito_Share.Petito_Enum.DeviceTypes.NONE;
        }
    }
    //  -------------------------------------------------------------------------
    //       VersionChecker
    //  -------------------------------------------------------------------------
    //   Variable
    //  -------------------------------------------------------------------------
    public static VersionChecker _VersionChecker;
    public static string Current_ContentsVersion;
    /// <summary>
    /// Sent as text by VersionCheck_Contents. Until it is assigned it is 0, which is sent as "0".
    /// </summary>
    public static int Current_ContentsVersionCode;

    public static string Version_Get_Client()
    {
        return Application.version;
    }
    public static void VersionCheck_Server(Action<VersionChecker.Version_State, string> action)
    {
        _VersionChecker.Check_Server(action);
    }
    public static void VersionCheck_Localizing(string local_system_code, string local_code_version, Action<VersionChecker.Version_State, string> action)
    {
        _VersionChecker.Check_LanguageUsableAndVersion(local_system_code, local_code_version, action);
    }
    public static void VersionCheck_Client(Action<VersionChecker.Version_State, string> action)
    {
        // The client version sent is Application.version, the same value Version_Get_Client
        // returns.
        _VersionChecker.Check_Client(Application.version, action);
    }
    public static void VersionCheck_Contents(Action<VersionChecker.Version_State, string> action)
    {
        Debug.Log("VersionCheck_Contents : " + DataBox.Current_ContentsVersionCode.ToString());
        // Logs the code, then passes it as a string.
        _VersionChecker.Check_Contents(Current_ContentsVersionCode.ToString(), action);
    }
    public static void VersionCheck_AssetsPath(Action<VersionChecker.Version_State, string> action)
    {
        _VersionChecker.Get_ContentsPath(action);
    }
    public static void VersionCheck_Policies(string current_version, Action<VersionChecker.Version_State, string> action)
    {
        _VersionChecker.Check_Policies(current_version, action);
    }
    public static void VersionCheck_GetPolicies (string policies_path, Action<VersionChecker.Version_State, string> action)
    {
        _VersionChecker.Get_Policies_Text(policies_path, action);
    }
    //  -------------------------------------------------------------------------
    //       ESC popup STACK..
    //  -------------------------------------------------------------------------
    static Dictionary<int, List<Action>> PopUp_stack = new Dictionary<int, List<Action>>();
    /// <summary>
    /// Key of the current top group. It rises by one when a new group is opened and falls by one
    /// when a group empties. Closing therefore assumes the group below the top one has the next
    /// lower number. It starts at 0, so actions added without opening a group first go under key 0.
    /// </summary>
    static int Group_No = 0;
    /// <summary>
    /// Counts groups, not individual close actions.
    /// </summary>
    public static int PopUp_Count()
    {
        return PopUp_stack.Count;
    }
    /// <summary>
    /// Example: Add(true,a) puts [a] in group 1. Add(false,b) makes group 1 [a,b]. Add(true,c) puts
    /// [c] in group 2.
    /// </summary>
    public static void PopUp_Add(bool Is_NewGroup, Action action)
    {
        if (Is_NewGroup)
            Group_No++;

        if (!PopUp_stack.ContainsKey(Group_No)) // 처음 만들어질 때
        {
            List<Action> action_list = new List<Action>();
            action_list.Add(action);
            PopUp_stack.Add(Group_No, action_list);
        }
        else
        {
            PopUp_stack[Group_No].Add(action);
        }
    }
    public static void PopUp_Close(bool IsGroup = false)
    {
        // Closing an empty stack only logs, so extra Escape presses do nothing.
        if (PopUp_stack.Count <= 0)
        {
            Debug.Log("DataBox.PopUp_Close() : Stack is empty.");
            return;
        }
        if (IsGroup)
        {
            // Group mode does nothing when no entry exists under the current number. With groups 1
            // [a,b], it runs a and then b in insertion order, removes group 1, and Group_No drops
            // to 0.
            if (PopUp_stack.ContainsKey(Group_No))
            {
                Debug.Log("PopUp_Close : IsGroup, " + Group_No);
                List<Action> list = PopUp_stack[Group_No];
                foreach(Action action in list)
                {
                    if (action == null)
                        Debug.LogError("DataBox.PopUp_Close() : Action is null");
                    action();
                }
                PopUp_stack.Remove(Group_No);
                Group_No--;
            }
        }
        else // IsUnit
        {
            // Unit mode indexes the current group directly, so that group must exist. Otherwise
            // the dictionary throws KeyNotFoundException.
            List<Action> list = PopUp_stack[Group_No];
            Debug.Log("PopUp_Close : IsUnit, " + Group_No + ", " );
            if (list[list.Count-1] == null)
                Debug.LogError("DataBox.PopUp_Close() : Action is null");
            // The most recently added action in the group runs first, before it is removed. Within
            // a group, popups close last in, first out.
            list[list.Count - 1]();
            list.RemoveAt(list.Count - 1);
            // Once the last action of a group is gone, the group is removed and the pointer moves
            // down. For example, closing c from group 2 [c] leaves Group_No at 1.
            if (list.Count < 1)
            {
                PopUp_stack.Remove(Group_No);
                Group_No--;
            }
        }
        // Keeps the pointer at 0 or above after removing group 0.
        if (Group_No < 0)
            Group_No = 0;
    }
    /// <summary>
    /// Does the same bookkeeping as PopUp_Close but never invokes the stored actions. Use it when
    /// the popup has already been closed some other way.
    /// </summary>
    public static void Popup_Delete(bool IsGroup)
    {
        if (PopUp_stack.Count <= 0)
        {
            Debug.Log("DataBox.Popup_Delete() : Stack is empty.");
            return;
        }
        if (IsGroup)
        {
            if (PopUp_stack.ContainsKey(Group_No))
            {
                Debug.Log("Popup_Delete : IsGroup, " + Group_No);
                PopUp_stack.Remove(Group_No);
                Group_No--;
            }
        }
        else // IsUnit
        {
            Debug.Log("Popup_Delete : IsUnit, " + Group_No + ", ");
            // Like unit close, this needs the current group to exist and removes only the last
            // action.
            PopUp_stack[Group_No].RemoveAt(PopUp_stack[Group_No].Count-1);
            if (PopUp_stack[Group_No].Count < 1)
            {
                PopUp_stack.Remove(Group_No);
                Group_No--;
            }
        }

        if (Group_No < 0)
            Group_No = 0;
    }
    public static void Popup_Empty()
    {
        // Drops all groups without running their actions and resets numbering, so the next new
        // group is 1.
        PopUp_stack.Clear();
        Group_No = 0;
    }
}
