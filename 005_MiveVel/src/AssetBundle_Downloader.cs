/*
 * Keeps a local folder of asset bundles in step with a server by comparing two XML lists of file
 * entries, then downloading the entries that are new or have a higher version. Start_Update
 * fetches the server list and builds Update_List in Initialize_UpdateList. That method hands off
 * to Process_UpdateList, either through a message box callback or directly when the review flag is
 * set, which fetches each bundle, writes it under Local_path and copies its entry into the local
 * list. Both coroutines share Timeout_check and Timeout_elapsed with Timeout_Checker, which turns
 * a stalled transfer into the Network_unstable state. Set_Paths, Set_StateObserver and
 * Set_ProgressReceiver must run before Start_Update, because the paths build every URL and the
 * callbacks are invoked without null checks. Assetbundle_Download_JustOne is a separate
 * single-file path that reports through a callback instead of the state observer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using static UI_Global;

using UnityEngine;
using UnityEngine.UI;

public class AssetBundle_Downloader : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance. Unity's bool conversion treats a destroyed component as false,
    /// so Instance rebuilds it in that case.
    /// </summary>
    private static AssetBundle_Downloader instance = null;

    /// <summary>
    /// The first four states are the normal flow and the rest are failures. Refresh_Update restarts
    /// only from the failure states, and Idle is the value current_State holds before any update.
    /// </summary>
    public enum UPDATE_STATE : int
    {
        Idle,
        Init_UpdateList,
        Updating,
        Updating_Complete,

        Server_Connect_Fail,
        Network_unstable,
        File_Exception,

        XmlException,
    }

    /// <summary>
    /// Receives the 0 to 1 progress of the transfer in flight, both for the server list and for
    /// each bundle.
    /// </summary>
    private System.Action<float>                                Progress_CurrentAssetBundle;
    /// <summary>
    /// Called with (total, current) before each bundle download, with current counting from 1.
    /// </summary>
    private System.Action<int, int>                             Progress_AllCounts;
    private System.Action<string>                               Progress_CurrentFile;
    private System.Action<UPDATE_STATE, string>                 State_Observer;

    /// <summary>
    /// Pending callback for Assetbundle_Download_JustOne. A non-null value means a single download
    /// is still in flight, and the wrapper clears this field before reporting.
    /// </summary>
    private System.Action<bool> Return_AssetDownload_Result;

    private UPDATE_STATE    current_State;

    /// <summary>
    /// The download loops set this while progress is stalled. Timeout_Checker advances
    /// Timeout_elapsed only while it is true.
    /// </summary>
    private bool            Timeout_check;
    private float           Timeout_elapsed;

    /// <summary>
    /// Bundles still to fetch. Initialize_UpdateList fills it and Process_UpdateList consumes it
    /// from the front.
    /// </summary>
    private List<UpdateItem> Update_List;

    /// <summary>
    /// Local record of installed bundles. Outdated entries are removed before downloading, and each
    /// server entry is appended after its bundle is saved.
    /// </summary>
    private XmlDocument XmlDoc_local;

    /// <summary>
    /// Instances come only from AddComponent inside Instance.
    /// </summary>
    private AssetBundle_Downloader()
    {
    }

    public static AssetBundle_Downloader Instance
    {
        get
        {
            // On first use, or after the old object was destroyed, creates a new GameObject
            // holding the component, with a 10 second default timeout.
            if (!instance)
            {
                GameObject singleton = new GameObject("_AssetBundle_Downloader");
                instance = singleton.AddComponent<AssetBundle_Downloader>();
                instance.Timeout_value = 10f;
            }

            return instance;
        }
    }

    public string Local_path { get; private set; }
    public string Server_path { get; private set; }


    public string UpdateList_FileName { get; private set; }
    public float Timeout_value { get; private set; }

    public void Set_Paths(string local, string server, string filename)
    {
        Local_path = local;
        Server_path = server;
        UpdateList_FileName = filename;
    }

    /// <summary>
    /// Rejects zero or negative limits and keeps the previous value. The limit counts seconds of
    /// stalled progress, not total transfer time.
    /// </summary>
    public bool Set_TimeOut_Value(float limit_time)
    {
        if (limit_time <= 0.0f)
            return false;

        Timeout_value = limit_time;

        return true;
    }
    public void Set_ProgressReceiver(  System.Action<float>            progress_CurrentAssetBundle,
                                        System.Action<int, int>         progress_allCounts,
                                        System.Action<string>           progress_currentFile)
    {
        Progress_CurrentAssetBundle = progress_CurrentAssetBundle;
        Progress_AllCounts = progress_allCounts;
        Progress_CurrentFile = progress_currentFile;
    }

    public void Set_StateObserver(System.Action<UPDATE_STATE, string> state_observer)
    {
        State_Observer = state_observer;
    }

    public string Local_Path(string asset_name)
    {
        return Local_path.Path_Combine(asset_name);
    }

    public string Server_PathForBundle(string asset_name)
    {
        // The random key runs from 0 to 999, because the int overload's upper bound is exclusive,
        // so repeated requests for the same bundle use differing URLs.
        return string.Format("{0}/{1}?key={2}", Server_path, asset_name, UnityEngine.Random.Range(0, 1000));
    }

    public string Server_Update_Path()
    {
        return string.Format("{0}/{1}?key={2}", Server_path, UpdateList_FileName , UnityEngine.Random.Range(0, 1000));
    }

    public string Local_Update_Path ()
    {
        // Joins with a slash, whereas Local_Path goes through Path_Combine.
        return string.Format("{0}/{1}", Local_path, UpdateList_FileName);
    }

    /// <summary>
    /// Returns true only when the file existed and was deleted. A missing file returns false, and
    /// exceptions other than FileNotFoundException are not caught here.
    /// </summary>
    public bool Delete_Local_UpdateList()
    {
        try
        {
            if(File.Exists(Local_Update_Path()))
            {
                File.Delete(Local_Update_Path());

                return true;
            }
            else
            {
                return false;
            }
        }
        catch(FileNotFoundException e)
        {
            string log = "Delete_Local_UpdateList()";
            foreach (System.Collections.DictionaryEntry pair in e.Data)
            {
                log += "\n" + pair.Key.ToString();
                log += pair.Value;
            }
            Debug.Log(log);

            return false;
        }
    }

    public void Start_Update()
    {
        Debug.Log("Start_Update");

        // A fresh document and list on each start means a restart after a failure begins without
        // leftovers from the earlier run.
        XmlDoc_local = new XmlDocument();
        Update_List = new List<UpdateItem>();

        Timeout_check = false;
        Timeout_elapsed = 0.0f;

        // Started by name so that Refresh_Update and Stop_Update can stop it with
        // StopCoroutine(string).
        StartCoroutine("Initialize_UpdateList");
    }

    /// <summary>
    /// Restarts only from a failure state. Idle, Init_UpdateList, Updating and Updating_Complete
    /// all return false, so a running or finished update is not restarted here.
    /// </summary>
    public bool Refresh_Update()
    {
        if (current_State == UPDATE_STATE.Idle)
            return false;

        if (current_State == UPDATE_STATE.Init_UpdateList)
            return false;

        if (current_State == UPDATE_STATE.Updating)
            return false;

        if (current_State == UPDATE_STATE.Updating_Complete)
            return false;

        // All three coroutines are stopped by name before restarting, so a leftover loop or timer
        // cannot report into the new run.
        StopCoroutine("Timeout_Checker");

        StopCoroutine("Initialize_UpdateList");

        StopCoroutine("Process_UpdateList");

        this.Start_Update();

        return true;
    }

    /// <summary>
    /// Stops the coroutines but leaves current_State unchanged. After a stop during Updating,
    /// Refresh_Update therefore still returns false.
    /// </summary>
    public bool Stop_Update()
    {
        if (current_State == UPDATE_STATE.Idle)
            return false;

        if (current_State == UPDATE_STATE.Updating_Complete)
            return false;

        StopCoroutine("Timeout_Checker");

        StopCoroutine("Initialize_UpdateList");
        StopCoroutine("Process_UpdateList");

        return true;
    }

    /// <summary>
    /// Every state change of the update flow passes through here so the observer sees it.
    /// State_Observer must already be set, since it is invoked directly.
    /// </summary>
    private void StateChanger(UPDATE_STATE state, string msg = "")
    {
        Debug.Log("AssetBundle_Downloader : Current State : " + state.ToString());
        current_State = state;
        State_Observer(current_State, msg);
    }

    /// <summary>
    /// One server-list entry. node belongs to the server document and is imported into XmlDoc_local
    /// once the bundle is saved. server_version and size stay as text and are parsed as integers
    /// where they are used.
    /// </summary>
    private struct UpdateItem
    {
        public XmlNode node;
        public string server_name;
        public string server_version;
        public string size;
    }

    /// <summary>
    /// Runs alongside a download. Elapsed time grows only on frames where Timeout_check is true,
    /// and the download loops reset it on any progress. With Timeout_value 10, the state turns
    /// Network_unstable only after 10 seconds of consecutive stalled frames. Otherwise callers stop
    /// this coroutine once the transfer ends.
    /// </summary>
    IEnumerator Timeout_Checker()
    {
        Timeout_elapsed = 0.0f;

        while (Timeout_elapsed < Timeout_value)
        {
            yield return null;

            if (Timeout_check)
            {
                Timeout_elapsed += Time.deltaTime;
            }
        }

        if(Timeout_check)
        {
            StateChanger(UPDATE_STATE.Network_unstable);
        }
    }

    IEnumerator Initialize_UpdateList()
    {
        Debug.Log("Initialize_UpdateList");
        StateChanger(UPDATE_STATE.Init_UpdateList);

        Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : Server_Update_Path() : " + Server_Update_Path());
        // The list request uses the same stall timeout as the bundle downloads.
        WWW www_UpdateList = new WWW(Server_Update_Path());
        StartCoroutine("Timeout_Checker");

        float prev_progress = 0.0f;

        // The loop also ends when Timeout_Checker switches the state to Network_unstable.
        while (!www_UpdateList.isDone && (current_State != UPDATE_STATE.Network_unstable))
        {
            // Only a rise in progress counts as activity. An unchanged value marks the frame as
            // stalled for Timeout_Checker.
            if (prev_progress < www_UpdateList.progress)
            {
                Timeout_check = false;
                Timeout_elapsed = 0.0f;

                prev_progress = www_UpdateList.progress;
                Progress_CurrentAssetBundle(prev_progress);
                yield return null;
            }
            else
            {
                Timeout_check = true;
                yield return null;
            }
        }

        if (current_State == UPDATE_STATE.Network_unstable)
        {
            // Timeout_Checker has already reported the state, so only the request is released
            // here.
            www_UpdateList.Dispose();
            yield break;
        }

        // Stopping the timer here keeps a stalled flag left from the last frame from raising
        // Network_unstable during parsing or while the message is shown.
        StopCoroutine("Timeout_Checker");

        Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 2");

        if (string.IsNullOrEmpty(www_UpdateList.error) == false)
        {
            StateChanger(UPDATE_STATE.Server_Connect_Fail, www_UpdateList.error);
            yield break;
        }

        XmlDocument     XmlDoc_server = new XmlDocument();
        // With no resolver, the server text is parsed without fetching external resources such as
        // a DTD.
        XmlDoc_server.XmlResolver = null;
        try
        {
            XmlDoc_server.LoadXml(www_UpdateList.text);
        }
        catch(XmlException e)
        {
            Debug.Log(e.Message);
            StateChanger(UPDATE_STATE.XmlException, "Not allow server update list : " + Server_Update_Path());
            yield break;
        }

        XmlNodeList     Node_Server_files = null;

        try
        {
            // Takes every file element at any depth. Each one is read below for its name, version
            // and size attributes.
            Node_Server_files = XmlDoc_server.SelectNodes("//file");
        }
        catch (XPathException)
        {
            StateChanger(UPDATE_STATE.XmlException, "Not found 'file' node");
            yield break;
        }

        // With an existing local list, only new or higher-version entries are queued. Without one,
        // every server entry is queued.
        if (File.Exists(Local_Update_Path ()))
        {
            Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 3");

            try
            {
                XmlDoc_local.Load(Local_Update_Path());
            }
            catch (XmlException)
            {
                StateChanger(UPDATE_STATE.XmlException, "Not allow local update list : " + Local_Update_Path());
                yield break;
            }

            //리스트 비교.
            for (int server_xml_index = 0; server_xml_index < Node_Server_files.Count; server_xml_index++)
            {
                UpdateItem server_item = new UpdateItem();
                server_item.node = Node_Server_files.Item(server_xml_index);

                server_item.server_name = server_item.node.Attributes.GetNamedItem("name").Value;
                server_item.server_version = server_item.node.Attributes.GetNamedItem("version").Value;
                server_item.size = server_item.node.Attributes.GetNamedItem("size").Value;

                // Matches by trimmed name and uses the first local entry with that name.
                XmlNode local_node = XmlDoc_local.SelectSingleNode(string.Format("//file[@name='{0}']" , server_item.server_name.Trim()));

                if (local_node == null)
                {
                    // An entry absent locally is queued without changing the local list.
                    Update_List.Add(server_item);
                }
                else
                {
                    //업데이트 필요.
                    if (int.Parse(server_item.server_version) > int.Parse(local_node.Attributes.GetNamedItem("version").Value))
                    {
                        // Versions compare as integers. For example, server 3 against local 2
                        // queues the bundle, while 2 against 2 or 3 does not.
                        Update_List.Add(server_item);

                        try
                        {
                            // The outdated entry is dropped now and the server entry is appended
                            // only after download. An interrupted update therefore leaves the
                            // entry absent, and it is queued again on the next run.
                            local_node.ParentNode.RemoveChild(local_node);
                        }
                        catch (ArgumentException)
                        {
                            StateChanger(UPDATE_STATE.XmlException, "Not Found item in Local. " + server_item.server_name);
                            yield break;
                        }
                    }
                }
            }

            // Saving before any download writes the removals to disk. On failure,
            // SaveUpdateListToLocal has already set XmlException.
            if(SaveUpdateListToLocal() == false)
            {
                yield break;
            }
        }
        else
        {
            Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 4");

            // An empty updatelist root gives downloaded entries a DocumentElement to append to.
            XmlDoc_local = new XmlDocument();

            try
            {
                var xmlbyte = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<updatelist>\n</updatelist>";
                XmlDoc_local.LoadXml(xmlbyte);
            }
            catch (XmlException)
            {
                StateChanger(UPDATE_STATE.XmlException, "Setting local UpdateList failed.");
                yield break;
            }

            //심사시 받지 않게 함.
            if (DB.Is_iOS_Review)
            {
            	// With the review flag set and no local list, the update completes at once without
            	// queuing anything or saving the empty list.
            	Update_Complete();
                yield break;
            }

            for (int server_xml_index = 0; server_xml_index < Node_Server_files.Count; server_xml_index++)
            {
                UpdateItem server_item = new UpdateItem();
                server_item.node = Node_Server_files.Item(server_xml_index);

                server_item.server_name = server_item.node.Attributes.GetNamedItem("name").Value;
                server_item.server_version = server_item.node.Attributes.GetNamedItem("version").Value;
                server_item.size = server_item.node.Attributes.GetNamedItem("size").Value;

                Update_List.Add(server_item);
            }


            // The empty list is written before downloads start, so Local_Update_Path exists on the
            // next run even if this one stops early.
            if (SaveUpdateListToLocal() == false)
                yield break;
        }


        if(Update_List.Count > 0)
        {
            Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 6");

            //심사시 받지 않게 함.
            if(DB.Is_iOS_Review)
            {
                // With the review flag set, downloading starts without the size message.
                StartCoroutine("Process_UpdateList");
                yield break;
            }

           	float data_size_sum = 0f;

            foreach (var item in Update_List)
            {
            	// Adds up the integers parsed from each queued entry's size attribute.
            	data_size_sum += int.Parse(item.size);
            }
            // Divides by 1024 and truncates to one decimal. For example, a total of 3000 gives
            // 2.9296875, times 10 is 29.296875, cast to 29, then divided by 10 is 2.9.
            data_size_sum = (int)((data_size_sum / 1024f) * 10f) / 10f;
            // The format string is filled with the bundle count and the rounded size, in that
            // order.
            string Message = string.Format(
            									StringIncluded.Strings[1]
            									, Update_List.Count
            									, data_size_sum);

            UI_MessageBox_NoTitle MB = new UI_MessageBox_NoTitle(
            										Message,
                                                     () =>
            										{
            											// Downloading begins only from this callback, so
            											// nothing is fetched until the message box invokes
            											// it.
            											StartCoroutine("Process_UpdateList");
            										}
            										);
            DataBox.Excute_ExternalEventCommand_UI(MB);
        }
        else
        {
            Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 5");

            // Reached when nothing is queued, including when an existing local list already
            // matches the server.
            StateChanger(UPDATE_STATE.Updating_Complete, "Data is aleady recently updated.");
        }
    }
    IEnumerator Process_UpdateList()
    {
        LoadSceneManager.Instance.Loading_Spinner_On();

        Debug.Log("Process_UpdateList");
        StateChanger(UPDATE_STATE.Updating);

        // count is the 1-based number of the bundle being fetched. all_count is fixed before the
        // list starts shrinking.
        int count = 1;
        int all_count = Update_List.Count;

        Debug.Log("AssetBundle_Downloader : Process_UpdateList : 1");

        while(Update_List.Count > 0)
        {
            UpdateItem item = Update_List[0];

            // The item is removed before its download, so one that fails is not retried in this
            // run. It is queued again only by a fresh Initialize_UpdateList.
            Update_List.RemoveAt(0);
            Debug.Log("Update_List.RemoveAt(0) " + Update_List.Count);
            // Passes the total first and the current number second.
            Progress_AllCounts(all_count, count);
            Progress_CurrentFile(item.server_name);

            string url_path_web = Server_PathForBundle(item.server_name);

            WWW www_BundleAsset = new WWW(url_path_web);
            StartCoroutine("Timeout_Checker");
            float prev_progress = 0.0f;

            while (!www_BundleAsset.isDone && (current_State != UPDATE_STATE.Network_unstable))
            {
                if (prev_progress < www_BundleAsset.progress)
                {
                    Timeout_check = false;
                    Timeout_elapsed = 0.0f;

                    prev_progress = www_BundleAsset.progress;
                    Progress_CurrentAssetBundle(prev_progress);
                    yield return null;
                }
                else
                {
                    Timeout_check = true;
                    yield return null;
                }
            }

            if(current_State == UPDATE_STATE.Network_unstable)
            {
                www_BundleAsset.Dispose();
                yield break;
            }

            // Stops this bundle's timer so it does not carry over into the next one.
            StopCoroutine("Timeout_Checker");

            Debug.Log("AssetBundle_Downloader : Process_UpdateList : 2");

            if (string.IsNullOrEmpty(www_BundleAsset.error) == false)
            {
                Debug.Log(www_BundleAsset.url);
                StateChanger(UPDATE_STATE.Server_Connect_Fail, www_BundleAsset.error + " / " + item.server_name);
                yield break;
            }

            // SaveAssetBundleHere sets File_Exception itself when it fails.
            if (SaveAssetBundleHere(item.server_name, www_BundleAsset.bytes) == false)
                yield break;

            Debug.Log("AssetBundle_Downloader : Process_UpdateList : 3");

            // ImportNode copies the server node into this document, because a node owned by
            // another XmlDocument cannot be appended directly.
            XmlNode temp = XmlDoc_local.ImportNode(item.node, true);
            XmlDoc_local.DocumentElement.AppendChild(temp);

            count++;
            // Leaves without waiting a frame after the last bundle.
            if (Update_List.Count == 0)
                break;
            else
                yield return null;
        }


        // The local list is saved once, after all bundles. Entries appended during a run that
        // stops early are not written.
        if(SaveUpdateListToLocal() == false)
            yield break;

        Update_Complete();
    }

    void Update_Complete()
    {
        StateChanger(UPDATE_STATE.Updating_Complete);
    }

    /// <summary>
    /// Creates Local_path if needed before saving. Only XmlException is caught and turned into the
    /// XmlException state, and the false result tells callers to stop.
    /// </summary>
    bool SaveUpdateListToLocal()
    {
        try
        {
            if (!Directory.Exists(Local_path))
            {
                Directory.CreateDirectory(Local_path);
            }

            XmlDoc_local.Save(Local_Update_Path());
            return true;
        }
        catch (XmlException e)
        {
            string log = "Save failed the 'Update_List' to local.";

            if (e.Data.Count > 0)
            {
                foreach (System.Collections.DictionaryEntry pair in e.Data)
                {
                    log += "\n" + pair.Key.ToString();
                    log += pair.Value;
                }
            }

            StateChanger(UPDATE_STATE.XmlException, log);


            return false;
        }
    }
    
    /// <summary>
    /// 단품으로 다운로드, 받아서 어딘가에 사용.
    /// 한번에 한개만 받을 수 있음.
    /// </summary>
    /// <param name="action"></param>
    /// <param name="path"></param>
    public void Assetbundle_Download_JustOne(System.Action<bool> action, string path)
    {
        if(action == null)
        {
            Debug.LogError("This function should return a result.");
        }

        //이전에 다른 요청을을 하나가있으면, 캔슬되어야함.
        if (Return_AssetDownload_Result != null)
        {
            // A newer request cancels the older one: its coroutine is stopped and its caller
            // receives false. That old wrapper clears the field before the new one is stored
            // below.
            StopCoroutine("Process_Download_JustOne");
            Return_AssetDownload_Result(false);
        }

        // The wrapper nulls the field before invoking action, so each request reports once and the
        // callback may start another download.
        Return_AssetDownload_Result = result => { Return_AssetDownload_Result = null; action(result); };
        // path is a full URL. The file is saved under Local_path with the URL's last segment as
        // its name.
        StartCoroutine("Process_Download_JustOne", path);
    }

    private IEnumerator Process_Download_JustOne(string path)
    {
        // Sets current_State directly, so the state observer is not notified.
        current_State = UPDATE_STATE.Updating;


        string url = string.Format("{0}?key={1}", path, UnityEngine.Random.Range(0, 1000));

        WWW www_BundleAsset = new WWW(url);

        // Keeps its own stall timer instead of Timeout_Checker, so it leaves Timeout_check and
        // Timeout_elapsed to the update coroutines.
        float timer = 0.0f;
        float prev_progress = 0.0f;

        while (!www_BundleAsset.isDone)
        {
            if (prev_progress < www_BundleAsset.progress)
            {
                timer = 0.0f;

                prev_progress = www_BundleAsset.progress;
                yield return null;
            }
            else
            {
                // Stalled frames add up and any progress resets the timer. With Timeout_value 10,
                // ten seconds without progress fails the request.
                timer += Time.deltaTime;
                if (timer >= Timeout_value)
                {
                    www_BundleAsset.Dispose();
                    Return_AssetDownload_Result(false);
                    yield break;
                }
                yield return null;
            }
        }

        if (string.IsNullOrEmpty(www_BundleAsset.error) == false)
        {
            Debug.Log(www_BundleAsset.url);
            www_BundleAsset.Dispose();
            Return_AssetDownload_Result(false);
            yield break;
        }

        byte[] bytes = www_BundleAsset.bytes;
        www_BundleAsset.Dispose();
        // Path.GetFileName keeps only the last segment. For example, a path ending in
        // /bundles/stage1 is saved as stage1 under Local_path.
        string SavePath = Local_Path(Path.GetFileName(path));

        // The inner catches handle write failures. The outer catch covers opening the stream, for
        // example when Local_path does not exist, since this path does not create it.
        try
        {
            using (FileStream fs = new FileStream(SavePath, FileMode.Create))
            {
                try
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(bytes, 0, bytes.Length);
                }
                catch (IOException)
                {
                    Return_AssetDownload_Result(false);
                    yield break;
                }
                catch (Exception)
                {
                    Return_AssetDownload_Result(false);
                    yield break;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        catch (Exception)
        {
            Return_AssetDownload_Result(false);
            yield break;
        }

        Return_AssetDownload_Result(true);
    }

    /// <summary>
    /// Writes one downloaded bundle under Local_path. On any failure it reports File_Exception with
    /// a short reason and returns false.
    /// </summary>
    bool SaveAssetBundleHere(string file_name, byte[] data)
    {
        string SavePath = Local_Path(file_name);

        try
        {
            // Names come from the server list, so a combined path that resolves outside Local_path
            // is refused. A name such as ../x is one example.
            if (!Is_Under_LocalPath(SavePath))
            {
                StateChanger(UPDATE_STATE.File_Exception, "ArgumentException");
                return false;
            }

            // FileMode.Create truncates an existing bundle of the same name before writing.
            using (FileStream fs = new FileStream(SavePath, FileMode.Create))
            {
                try
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(data, 0, data.Length);
                }
                catch (IOException)
                {
                    StateChanger(UPDATE_STATE.File_Exception, "IOException");
                    return false;
                }
                catch (Exception)
                {
                    StateChanger(UPDATE_STATE.File_Exception, "Unkown Exception");
                    return false;
                }
                finally
                {
                    if(fs != null)
                    {
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        catch(ArgumentException)
        {
            // Raised by path handling, for example by invalid path characters.
            StateChanger(UPDATE_STATE.File_Exception, "ArgumentException");
            return false;
        }
        catch (Exception)
        {
            StateChanger(UPDATE_STATE.File_Exception, "Unkown Exception");
            return false;
        }

        Debug.Log(string.Format("SaveAssetBundleHere : {0} : Save complete.", file_name));
        return true;
    }

    /// <summary>
    /// Compares full paths, treating an empty Local_path as the current directory.
    /// </summary>
    private bool Is_Under_LocalPath(string target)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(Local_path) ? "." : Local_path);
        // The trailing separator keeps a sibling such as /data/bundles2/x from passing as lying
        // under /data/bundles.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            root += Path.DirectorySeparatorChar;

        string full = Path.GetFullPath(target);
        // Ordinal matching is case-sensitive, so a path that differs from the root only in letter
        // case does not match.
        return full.StartsWith(root, StringComparison.Ordinal);
    }
}
