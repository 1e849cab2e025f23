/*
 * Fetches a remote XML settings file and reports one Version_State plus a string to the caller's
 * callback for each request: server status, app version match, content path and version, terms
 * version and text, and the translation entry for the saved language. Set_VersionUrl must run
 * first, because every public check except the language check returns VersionUrl_Null at once
 * without it. Each check stores its callback in the shared Action_Result field and starts a
 * coroutine. That coroutine polls a WWW request once per frame until it is done, fails or times
 * out, then parses the reply with XmlDocument. Check_Client also writes language-menu, plug and
 * review flags into DB.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using UnityEngine;
using UnityEngine.SceneManagement;

public class VersionChecker : MonoBehaviour
{
    public enum Version_State
    {
        // Version
        VersionUrl_Null,
        Network_Unstable,
        WWW_Error,

        // Server Check
        Server_Fail,
        Server_Success,

        // Client Check
        Client_Version_Fail,
        Client_Version_Success,

        // Contents Check
        Contents_Fail,
        Contents_Success,

        // Contents Path Check
        Contents_Path_Fail,
        Contents_Path_Success,

        // Policies Check
        Policies_Fail,
        Policies_Success,

        // Policies Text Check
        Policies_Text_Fail,
        Policies_Text_Success,

        // Check Language
        Localizing_code_Fail,
        Localizing_code_Success
    }

    // Action
    System.Action<Version_State, string> Action_Result;

    // Version Url
    string version_url;
    // Time Out
    float Time_out_value = 10.0f;

    /// <summary>
    /// server_path : URL of server
    /// </summary>
    public void Set_VersionUrl(string server_path, string device_code, string version_path)
    {
        // With server_path "S", device_code "D" and version_path "V" this yields "S/D/V?key=",
        // left open so Get_VersionUrl can append a number.
        version_url = string.Format("{0}/{1}/{2}?key=", server_path, device_code, version_path);
        Debug.Log("version_url : " + version_url);
    }

    string Get_VersionUrl()
    {
        // Appends a number from 0 to 9999 (the integer Range excludes its upper bound), e.g.
        // "S/D/V?key=4821", so repeated requests use differing URLs and a cached reply is less
        // likely to be reused.
        return version_url + Random.Range(0, 10000);
    }

    /// <summary>
    /// version_url is Null or not
    /// </summary>
    public bool Useable_VersionUrl()
    {
        if (string.IsNullOrEmpty(version_url))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Set the time out. Default is 10 seconds.
    /// </summary>
    public void Set_TimeOut_Second(float time)
    {
        // Out-of-range values are pulled in rather than rejected: 0.5 becomes 1 and 120 becomes
        // 60.
        time = Mathf.Clamp(time, 1.0f, 60.0f);
        Time_out_value = time;
    }

    #region - Server Check
    public void Check_Server(System.Action<Version_State, string> action_result)
    {
        // The callback is invoked synchronously here, before Action_Result is replaced, so a
        // missing URL never redirects a check already running.
        if (!Useable_VersionUrl())
        {
            action_result(Version_State.VersionUrl_Null, null);
            return;
        }

        Action_Result = action_result;
        StartCoroutine(Check_Server_routine());
    }

    /// <summary>
    /// 서버 점검요청 체크
    /// </summary>
    IEnumerator Check_Server_routine()
    {
        WWW www = new WWW(Get_VersionUrl());
        float sum = 0.0f;
        // Polls once per frame, and sum adds scaled Time.deltaTime: at 60 frames per second the
        // default 10 seconds is about 600 frames, and a timeScale of zero stops the count.
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The timeout is tested before the error, so a request that errors on the same frame the
        // limit is reached reports Network_Unstable.
        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        XmlDocument xmldoc_Server = new XmlDocument();
        // With XmlResolver set to null, LoadXml does not resolve external DTDs or entities
        // referenced by the downloaded text.
        xmldoc_Server.XmlResolver = null;
        xmldoc_Server.LoadXml(www.text);

        XmlNodeList nlst_node = xmldoc_Server.SelectNodes("//server");
        if (nlst_node == null || nlst_node.Count == 0)
        {
            Action_Result(Version_State.WWW_Error, "Not found 'server' node.");
            yield break;
        }
        // Only the first server element is read, and its value attribute decides the result.
        string server_condition = nlst_node.Item(0).Attributes.GetNamedItem("value").Value;
        // This is a substring match, so any value containing "live" counts as up; otherwise the
        // element's inner text is passed on as the notice.
        if (server_condition.Contains("live"))
        {
            Action_Result(Version_State.Server_Success, null);
            yield break;
        }
        else
        {
            string server_notice = nlst_node.Item(0).InnerText;
            Action_Result(Version_State.Server_Fail, server_notice);
            yield break;
        }
    }
    #endregion
    #region - Client Check
    /// <summary>
    /// 게임 애플리케이션 버전 체크
    /// </summary>
    public void Check_Client(string arg_CurrentVersion, System.Action<Version_State, string> action_result)
    {
        if (!Useable_VersionUrl())
        {
            action_result(Version_State.VersionUrl_Null, null);
            return;
        }

        Action_Result = action_result;
        StartCoroutine(Check_Client_routine(arg_CurrentVersion));
    }

    IEnumerator Check_Client_routine(string Current_client_version)
    {
        WWW www = new WWW(Get_VersionUrl());
        float sum = 0.0f;
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        XmlDocument xmldoc_Server = new XmlDocument();
        xmldoc_Server.XmlResolver = null;
        xmldoc_Server.LoadXml(www.text);

        // Looks for an element named after the caller's version, e.g. version "1.0.3" selects
        // //client_1.0.3, whose value attribute must then equal that same version string exactly.
        XmlNodeList nlst_node = xmldoc_Server.SelectNodes(string.Format("//client_{0}", Current_client_version));
        if (nlst_node == null || nlst_node.Count == 0)
        {
            nlst_node = xmldoc_Server.SelectNodes("//client_url");
            // The callback gets the value attribute of the first client_url element instead of a
            // version.
            Action_Result(Version_State.Client_Version_Fail, nlst_node.Item(0).Attributes.GetNamedItem("value").Value);
            yield break;
        }

        string client_version = nlst_node.Item(0).Attributes.GetNamedItem("value").Value;
        if (!Current_client_version.Equals(client_version))
        {
            // On a mismatch, the value attribute of the first client_url element is passed, as
            // above.
            nlst_node = xmldoc_Server.SelectNodes("//client_url");
            Action_Result(Version_State.Client_Version_Fail, nlst_node.Item(0).Attributes.GetNamedItem("value").Value);
            yield break;
        }
        else
        {
            // The inner text of the matched client element carries a flag that is read only when
            // the active scene is Scene_Update.
            string notice_whiteTitileUpdate_Y = nlst_node.Item(0).InnerText;  // 처음 게임 시작 할때만 처리
            if (SceneManager.GetActiveScene().name.Equals(LoadSceneManager.Scene.Scene_Update.GetDescription()))
            {
                if (notice_whiteTitileUpdate_Y != null)
                {
                    // True when the text contains "Review_Y"; when it is true, Unity logging is
                    // switched on.
                    DB.Is_iOS_Review = notice_whiteTitileUpdate_Y.Contains("Review_Y");
                    if (DB.Is_iOS_Review)
                    {
                        Debug.unityLogger.logEnabled = true;
                    }
                }
            }
        }

        // Each language flag is true when the element's inner text contains a capital "Y"
        // anywhere, e.g. "Y" gives true and "N" gives false.
        nlst_node = xmldoc_Server.SelectNodes("//language_korean");
        string language_korean = nlst_node.Item(0).InnerText;
        // Entries are added only when missing, so the values from the first successful check
        // persist across repeated calls for as long as DB.LanguageMenu keeps them.
        if (!DB.LanguageMenu.ContainsKey(SystemLanguage.Korean))
        {
            DB.LanguageMenu.Add(SystemLanguage.Korean, language_korean.Contains("Y"));
        }

        nlst_node = xmldoc_Server.SelectNodes("//language_english");
        string language_english = nlst_node.Item(0).InnerText;
        if (!DB.LanguageMenu.ContainsKey(SystemLanguage.English))
        {
            DB.LanguageMenu.Add(SystemLanguage.English, language_english.Contains("Y"));
        }

        nlst_node = xmldoc_Server.SelectNodes("//language_japanese");
        string language_japanese = nlst_node.Item(0).InnerText;
        if (!DB.LanguageMenu.ContainsKey(SystemLanguage.Japanese))
        {
            DB.LanguageMenu.Add(SystemLanguage.Japanese, language_japanese.Contains("Y"));
        }

        // plug
        nlst_node = xmldoc_Server.SelectNodes("//plug");
        // Unlike the language flags, this flag is overwritten on every check.
        string plug = nlst_node.Item(0).InnerText;
        DB.ShowNaverPlug = plug.Contains("Y");

        // Success carries no string; the flags written to DB are the output.
        Action_Result(Version_State.Client_Version_Success, null);
    }
    #endregion

    #region - Contents Check
    public void Get_ContentsPath(System.Action<Version_State, string> action_result)
    {
        if (!Useable_VersionUrl())
        {
            action_result(Version_State.VersionUrl_Null, null);
            return;
        }

        Action_Result = action_result;
        StartCoroutine(Get_ContentsPath_routine());
    }

    IEnumerator Get_ContentsPath_routine()
    {
        Debug.Log("$$$ Contents " + Get_VersionUrl());
        WWW www = new WWW(Get_VersionUrl());
        float sum = 0.0f;
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        XmlDocument xmldoc_Server = new XmlDocument();
        xmldoc_Server.XmlResolver = null;
        xmldoc_Server.LoadXml(www.text);

        // The value attribute of the first path element is returned as the contents path, and an
        // empty attribute gives Contents_Path_Fail.
        XmlNodeList nlst_node = xmldoc_Server.SelectNodes("//path");
        if (nlst_node == null || nlst_node.Count == 0)
        {
            Action_Result(Version_State.WWW_Error, "Not found 'path' node.");
            yield break;
        }
        string contents_path = nlst_node.Item(0).Attributes.GetNamedItem("value").Value;
        if (string.IsNullOrEmpty(contents_path))
        {
            Action_Result(Version_State.Contents_Path_Fail, null);
            yield break;
        }

        Action_Result(Version_State.Contents_Path_Success, contents_path);
    }

    public void Check_Contents(string Current_content_version, System.Action<Version_State, string> action_result)
    {
        if (!Useable_VersionUrl())
        {
            action_result(Version_State.VersionUrl_Null, null);
            return;
        }

        Action_Result = action_result;
        StartCoroutine(Check_Contents_routine(Current_content_version));
    }

    IEnumerator Check_Contents_routine(string Current_content_version)
    {
        WWW www = new WWW(Get_VersionUrl());
        float sum = 0.0f;
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        XmlDocument xmldoc_Server = new XmlDocument();
        xmldoc_Server.XmlResolver = null;
        xmldoc_Server.LoadXml(www.text);

        // SelectSingleNode returns null when no contents element exists, and that case is reported
        // as WWW_Error rather than Contents_Fail.
        XmlNode select_node = xmldoc_Server.SelectSingleNode("//contents");
        if (select_node == null)
        {
            Action_Result(Version_State.WWW_Error, "Not found 'content' node.");
            yield break;
        }

        string content_version = select_node.Attributes.GetNamedItem("value").Value;
        // Equals is an exact, case-sensitive comparison, so "1.0" and "1.00" differ; the server
        // version is passed in both outcomes.
        if (Current_content_version.Equals(content_version))
        {
            Action_Result(Version_State.Contents_Success, content_version);
            yield break;
        }

        Action_Result(Version_State.Contents_Fail, content_version);
    }
    #endregion

    #region - Policies Check
    public void Check_Policies(string Current_policies_version, System.Action<Version_State, string> action_result)
    {
        if (!Useable_VersionUrl())
        {
            action_result(Version_State.VersionUrl_Null, null);
            return;
        }

        Action_Result = action_result;
        StartCoroutine(Check_Policies_routine(Current_policies_version));
    }

    IEnumerator Check_Policies_routine(string Current_policies_version)
    {
        WWW www = new WWW(Get_VersionUrl());
        float sum = 0.0f;
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        XmlDocument xmldoc_Server = new XmlDocument();
        xmldoc_Server.XmlResolver = null;
        xmldoc_Server.LoadXml(www.text);

        XmlNodeList nlst_node = xmldoc_Server.SelectNodes("//policies");
        if (nlst_node == null || nlst_node.Count == 0)
        {
            Action_Result(Version_State.WWW_Error, "Not found 'policies' node.");
            yield break;
        }

        // Matching versions report Policies_Success with no string; otherwise the server's
        // policies version is passed to the caller.
        string policies_version = nlst_node.Item(0).Attributes.GetNamedItem("value").Value;
        if (Current_policies_version.Equals(policies_version))
        {
            Action_Result(Version_State.Policies_Success, null);
            yield break;
        }

        Action_Result(Version_State.Policies_Fail, policies_version);
    }

    public void Get_Policies_Text(string policies_path, System.Action<Version_State, string> action_result)
    {
        // The guard still requires Set_VersionUrl, although the request below goes to
        // policies_path.
        if (!Useable_VersionUrl())
        {
            action_result(Version_State.VersionUrl_Null, null);
            return;
        }

        Action_Result = action_result;
        StartCoroutine(Get_Policies_Text_routine(policies_path));
    }

    IEnumerator Get_Policies_Text_routine(string policies_path)
    {
        // Appends "?key=" and a number from 0 to 99999, so policies_path gets a second "?" if it
        // already has a query.
        WWW www = new WWW(string.Format("{0}?key={1:D}", policies_path, Random.Range(0, 100000)));
        float sum = 0.0f;
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        // The reply is returned as raw text without XML parsing.
        Action_Result(Version_State.Policies_Text_Success, www.text);
    }
    #endregion

    #region - Localizing code Check
    /// <summary>
    /// 기기의 언어와 local localizing_code.cfg 의 버전을 체크 합니다.
    /// </summary>
    public void Check_LanguageUsableAndVersion(string local_system_code, string local_code_version, System.Action<Version_State, string> action_result)
    {
        // There is no URL guard here, because this check requests from
        // DataBox.url_Server_Resources rather than version_url.
        Action_Result = action_result;
        StartCoroutine(Routine_LanguageUsable(local_system_code, local_code_version));
    }

    IEnumerator Routine_LanguageUsable(string local_system_code, string local_code_version)
    {
        // The language name saved in PlayerPrefs is matched below against child element names of
        // codes, in the same form as the English fallback.
        string system_code = PlayerPrefs.GetString(Const.User_Key.Language.GetDescription());
        Debug.Log("Device Language : " + system_code);

        string url = DataBox.url_Server_Resources.Path_Combine("localizing_code.cfg?key=" + Random.Range(0, 10000));
        WWW www = new WWW(url);
        float sum = 0.0f;
        while (!www.isDone && string.IsNullOrEmpty(www.error) && sum < Time_out_value)
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if (sum >= Time_out_value)
        {
            www.Dispose();
            Action_Result(Version_State.Network_Unstable, null);
            yield break;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            Action_Result(Version_State.WWW_Error, www.error);
            yield break;
        }

        XmlDocument xmldoc_Server = new XmlDocument();
        xmldoc_Server.XmlResolver = null;
        xmldoc_Server.LoadXml(www.text);

        XmlNode node = xmldoc_Server.SelectNodes("//codes").Item(0);
        // This is a relative XPath: it picks the first child of the first codes element whose name
        // equals the saved language.
        node = node.SelectNodes(system_code).Item(0);
        if (node == null)
        {
            // Unlisted languages fall back to English, searched anywhere in the document with
            // //English rather than only under codes.
            system_code = SystemLanguage.English.ToString();
            node = xmldoc_Server.SelectNodes(string.Format("//{0}", system_code)).Item(0);
        }

        string server_code = node.Attributes.GetNamedItem("path").Value;
        string code_version = node.Attributes.GetNamedItem("version").Value;
        string localizing_id = node.Attributes.GetNamedItem("id").Value;
        // Packs path, version and id into one comma-separated string, e.g. path "en.cfg", version
        // "3" and id "2" give "en.cfg,3,2"; a comma inside any attribute would shift the fields
        // when split.
        string temp = string.Format("{0},{1},{2}", server_code, code_version, localizing_id);
        // Both outcomes report Localizing_code_Success with the same string, so the caller
        // receives path, version and id either way.
        if (string.IsNullOrEmpty(local_system_code) ||
            !system_code.Contains(local_system_code) ||
            code_version != local_code_version)
        {
            Action_Result(Version_State.Localizing_code_Success, temp);
            yield break;
        }
        Action_Result(Version_State.Localizing_code_Success, temp);
    }
    #endregion
}
