/*
 * Keeps one scene object that loads asset bundles from files under the persistent data folder,
 * caches them in static dictionaries by bundle name, and hands out assets from them. A load
 * request either calls back at once if the bundle is cached, joins the waiting list of a load
 * already running, or starts the AssetLoading coroutine. That coroutine fills the cache and then
 * calls every waiting callback with the result. The asset getters only read the cache, so callers
 * must wait for their callback before asking for assets, and bundles marked at load time are
 * unloaded together when UnloadAssetBundle_EnableUnloaded_List is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class AssetBundle_Manager : MonoBehaviour
{
    /// <summary>
    /// Pending callbacks per bundle name. A key exists only while that bundle's coroutine runs, and
    /// its presence is what merges repeated requests into a single load.
    /// </summary>
    protected Dictionary<string, List<Delegate_Return>> Dict_ResultReturn;

    #region Asset Bundle

    /// <summary>
    /// Pairs a loaded bundle with the byte count reported by its read, so Loaded_AssetBundleSize
    /// can total sizes without querying the bundles.
    /// </summary>
    private struct AssetBox
    {
        public AssetBundle assetBundle;
        public int size;

        public AssetBox(AssetBundle _assetBundle, int _size)
        {
            assetBundle = _assetBundle;
            size = _size;
        }        
    }

    /// <summary>
    /// Static, so the cache is shared by every AssetBundle_Manager and stays when the instance is
    /// replaced; a name is added only after a successful load and removed only by the unload
    /// methods.
    /// </summary>
    static Dictionary<string, AssetBox> dictionary_Asset = new Dictionary<string, AssetBox>();
    /// <summary>
    /// Names of bundles to unload on request, each held at most once by UnloadAssetBundle_Enable.
    /// </summary>
    static List<string> List_EnableUnloaded = new List<string>();

    #endregion

    #region Common

    private int asset_error;

    private static AssetBundle_Manager _Instance;

    public static AssetBundle_Manager instance
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed instance as missing, so a new
            // GameObject and component are created in that case too.
            if (!_Instance)
            {
                GameObject assetBundlemanager = new GameObject("_AssetBundle_Manager");
                _Instance = assetBundlemanager.AddComponent(typeof(AssetBundle_Manager)) as AssetBundle_Manager;
                // Dict_ResultReturn is only created here, so the component must be reached through
                // this property before LoadAssetBundle_OfName is used.
                _Instance.Dict_ResultReturn = new Dictionary<string, List<Delegate_Return>>();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// Called with true when the bundle is cached (at once if it already was), false when its read
    /// reports an error.
    /// </summary>
    public delegate void Delegate_Return(bool IsSuccess);

    public void PreLoad_SD(Delegate_Return action)
    {
        // Chains two loads: the icon bundle is requested only after the SD bundle succeeds, and
        // the caller's action goes to that second load, so it reports the icon result; a failed SD
        // load never calls action.
        LoadAssetBundle_OfName(delegate (bool success) {
            if(success)
                LoadAssetBundle_OfName(action, true, Const.AssetBundles.Mand_Icon.GetDescription());
        }, true, Const.AssetBundles.Mand_SD.GetDescription());
    }

    #endregion

    #region AssetBundle Method
        #region AssetBundle Loading

        /// <summary>
        /// AssetBundle  이름을 보내면 해당 AssetBundle을 로드합니다.
        /// </summary>
        /// <param name="Enable_UnloadSceneChange"> Scene Change시 Unload 활성화 </param>
        /// <param name="bundle_name"> AssetBundle 이름 </param>
        public void LoadAssetBundle_OfName(Delegate_Return _delegate, bool Enable_UnloadSceneChange, string bundle_name)
        {
            // A null callback is refused before anything is queued, because AssetLoading invokes
            // every stored delegate.
            if (_delegate == null)
            {
                UnityEngine.Debug.Log("AssetBundle_Manager.LoadAssetBundle_OfName() : Won't loaded " + bundle_name + ". Because Delegate_Return parameter is null.");
                return;
            }

            //AssetBundle is Exist
            if (IsExistAssetBundle(bundle_name))
            {
                _delegate.Invoke(true);
            }
            else  //AssetBundle Not Exist
            {
                //is Loading
                if (Dict_ResultReturn.ContainsKey(bundle_name))
                {
                    // A load for this name is already running; the callback waits on the same
                    // coroutine, and this request's unload flag is not recorded.
                    Dict_ResultReturn[bundle_name].Add(_delegate);
                }
                else //코루틴으로 실행
                {
                    // The list is registered before the coroutine starts so that requests arriving
                    // while it runs take the branch above.
                    Dict_ResultReturn[bundle_name] = new List<Delegate_Return>();
                    Dict_ResultReturn[bundle_name].Add(_delegate);
                    StartCoroutine(AssetLoading(bundle_name));

                    // Marking happens before the bundle exists; if the load fails, the name stays
                    // listed until the list is emptied, where it is skipped because it is not
                    // cached.
                    if (Enable_UnloadSceneChange)
                        UnloadAssetBundle_Enable(bundle_name);
                }
            }
        }

        /// <summary>
        /// AssetBundle  이름들을 보내면 해당 AssetBundle들을  언로드합니다.
        /// </summary>
        /// <param name="IsUnloadAll"> Asset과 Reference까지 Unload 합니다. </param>
        /// <param name="names"> AssetBundle 이름들 </param>
        public void UnLoadAssetBundle_OfName(bool IsUnloadAll, params string[] names)
        {
            foreach (string bundle_name in names)
            {
                // Names not cached, including ones still loading, are skipped without a log.
                if (IsExistAssetBundle(bundle_name))
                {
                    // Unload(true) also destroys objects already loaded from the bundle; false
                    // keeps them but drops the bundle's link to them.
                    dictionary_Asset[bundle_name].assetBundle.Unload(IsUnloadAll);

                    dictionary_Asset.Remove(bundle_name);

                    if (List_EnableUnloaded.FindIndex(x => x == bundle_name) >= 0)
                        List_EnableUnloaded.Remove(bundle_name);
                }
            }
        }

        /// <summary>
        /// 로드된 모든 AssetBundle들을 언로드합니다.
        /// </summary>
        public void UnLoadAssetBundle_All(bool IsUnloadAll = true)
        {
            Debug.Log("UnLoadAssetBundle_All");
            // Every cached bundle is unloaded whether marked or not; loads still running are
            // untouched and add their bundle to the cache when they finish.
            foreach (AssetBox tmpBox in dictionary_Asset.Values)
            {
                tmpBox.assetBundle.Unload(IsUnloadAll);
            }

            dictionary_Asset.Clear();               
            List_EnableUnloaded.Clear();
        }

        /// <summary>
        /// AssetBundle  이름을 보내면 해당 AssetBundle을 씬 체인지시 언로드 합니다.
        /// </summary>
        /// <param name="bundle_name"> AssetBundle 이름 </param>
        private void UnloadAssetBundle_Enable(string bundle_name)
        {
            if (List_EnableUnloaded.FindIndex(x => x == bundle_name) < 0)
                List_EnableUnloaded.Add(bundle_name);
        }
        
        /// <summary>
        /// 언로드 리스트에 있는 번들들을 언로드합니다.
        /// </summary>
        public void UnloadAssetBundle_EnableUnloaded_List()
        {
            // Always handles index 0 and then removes it, so the loop ends once every entry is
            // processed, cached or not; listed bundles are unloaded with true, destroying assets
            // taken from them.
            while (List_EnableUnloaded.Count > 0)
            {
                UnityEngine.Debug.Log("AssetBundle_Manager : UnloadAssetBundle_EnableUnloaded_List() : " + List_EnableUnloaded[0]);

                if (IsExistAssetBundle(List_EnableUnloaded[0]))
                {
                    dictionary_Asset[List_EnableUnloaded[0]].assetBundle.Unload(true);

                    dictionary_Asset.Remove(List_EnableUnloaded[0]);
                }

                UnityEngine.Debug.Log("AssetBundle_Manager : 1");

                List_EnableUnloaded.RemoveAt(0);

                UnityEngine.Debug.Log("AssetBundle_Manager : 2");
            }
        }
        #endregion

        #region Animation Asset Load
        // 특정 이름으로 번들을 찾아 AnimatorClip을 불러옴
        public List<AnimationClip> LoadAsset_AnimationClips(string bundle_name, string keyword)
        {
            // Reads only the cache: a bundle still loading counts as missing, giving null and an
            // error log.
            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            // Loads every clip in the bundle, then keeps those whose name contains keyword,
            // case-sensitively; with clips "walk_01" and "Walk_02", keyword "walk" keeps only
            // "walk_01".
            return new List<AnimationClip>(dictionary_Asset[bundle_name].assetBundle.LoadAllAssets<AnimationClip>()).FindAll(x => x.name.Contains(keyword));
        }

        public List<AnimationClip> LoadAsset_AllAnimationClips(string bundle_name)
        {
            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            return new List<AnimationClip>(dictionary_Asset[bundle_name].assetBundle.LoadAllAssets<AnimationClip>());
        }

        public RuntimeAnimatorController LoadAsset_Animator(string bundle_name, string asset_name)
        {
            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            return dictionary_Asset[bundle_name].assetBundle.LoadAsset<RuntimeAnimatorController>(asset_name);
        }

        #endregion

        #region Asset Load

        /// <summary>
        /// T is limited to Component types; the bundle is asked for an asset of that type with this
        /// name, and null comes back when none matches.
        /// </summary>
        public T LoadAsset<T>(string bundle_name, string asset_name) where T : Component
        {
            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            return dictionary_Asset[bundle_name].assetBundle.LoadAsset<T>(asset_name);
        }

        public TextAsset LoadAsset_TextAsset(string bundle_name, string asset_name)
        {
            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            UnityEngine.Debug.Log("LoadAsset_TextAsset : " + asset_name);

            return dictionary_Asset[bundle_name].assetBundle.LoadAsset<TextAsset>(asset_name);
        }

        public Sprite LoadAsset_Sprite(Const.AssetBundles assetbundle, string set_name)
        {
            return LoadAsset_Sprite(assetbundle.GetDescription(), set_name);
        }

        public Sprite LoadAsset_Sprite(string bundle_name, string asset_name)
        {
            // Null or empty names return null early without logging, unlike the missing-bundle
            // case below.
            if (string.IsNullOrEmpty(bundle_name) || string.IsNullOrEmpty(asset_name))
            {
                return null;
            }

            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            return dictionary_Asset[bundle_name].assetBundle.LoadAsset<Sprite>(asset_name);
        }

        public GameObject LoadAsset(Const.AssetBundles bundle_name, string asset_name)
        {
            return LoadAsset(bundle_name.GetDescription(), asset_name);
        }

        public GameObject LoadAsset(string bundle_name, string asset_name)
        {
            if (!IsExistAssetBundle(bundle_name))
            {
                Error_("LoadAsset Failed, " + bundle_name + " bundle is null.");
                return null;
            }

            return dictionary_Asset[bundle_name].assetBundle.LoadAsset<GameObject>(asset_name);
        }

        public AudioClip LoadAudioClip(Const.AssetBundles assetbundle, string set_name)
        {
            return LoadAudioClip(assetbundle.GetDescription(), set_name);
        }

        public AudioClip LoadAudioClip(string bundle_name, string asset_name)
        {
            // Unlike the other getters, a missing bundle returns null with no log; only a cached
            // bundle that lacks the clip logs an error.
            if (IsExistAssetBundle(bundle_name))
            {
                AudioClip tmpClip = (AudioClip) dictionary_Asset[bundle_name].assetBundle.LoadAsset(asset_name, typeof(AudioClip));

                if (tmpClip == null)
                {
                    Error_("LoadAsset Failed : " + bundle_name + ", " + asset_name + " AudioClip is null.");
                }

                return tmpClip;
            }
            return null;
        }
        #endregion

        #region Asset Exist Check

        public bool IsExistAssetBundle(Const.AssetBundles bundleName)
        {
            return IsExistAssetBundle(bundleName.GetDescription());
        }
        /// <summary>
        /// True only for bundles fully loaded and cached; a bundle whose coroutine is still running
        /// gives false.
        /// </summary>
        public bool IsExistAssetBundle(string bundleName)
        {
            if (dictionary_Asset.ContainsKey(bundleName))
                return true;
            return false;
        }
        #endregion

    #endregion

    #region AssetBundleManager Common

    void Error_(string code)
    {
        UnityEngine.Debug.LogError("AssetBundleManager Class : " + code);
    }

    /// <summary>
    /// If started directly instead of through LoadAssetBundle_OfName, Dict_ResultReturn must
    /// already hold an entry for bundle_name, since both result branches index it.
    /// </summary>
    public IEnumerator AssetLoading(string bundle_name)
    {
        Debug.Log("AssetLoading : " + bundle_name);

        string language = PlayerPrefs.GetString(Const.User_Key.Language.GetDescription());

        WWW tmp_www_AssetBundle = new WWW("file://" + Application.persistentDataPath + "/" + language + "/" + bundle_name);

        yield return tmp_www_AssetBundle;

        if (tmp_www_AssetBundle.error == null)
        {
            // Caching comes before the callbacks, so a callback can call the asset getters for
            // this bundle right away.
            dictionary_Asset.Add(bundle_name, new AssetBox(tmp_www_AssetBundle.assetBundle, tmp_www_AssetBundle.bytesDownloaded));

            UnityEngine.Debug.Log("AssetLoading Coroutine, " + bundle_name + " Loaded Size : " + tmp_www_AssetBundle.bytesDownloaded);

            foreach (Delegate_Return action in Dict_ResultReturn[bundle_name])
            {
                action.Invoke(true);
            }
        }
        else
        {
            // On failure nothing is cached and each waiting callback receives false.
            Error_("AssetLoading Coroutine, " + tmp_www_AssetBundle.url + ",   " + tmp_www_AssetBundle.error);
            foreach (Delegate_Return action in Dict_ResultReturn[bundle_name])
            {
                action.Invoke(false);
            }
        }

        tmp_www_AssetBundle.Dispose();

        // Removing the entry last reopens the name: a request after a failure starts a fresh load
        // rather than joining this finished one.
        Dict_ResultReturn.Remove(bundle_name);
    }

    /// <summary>
    /// Sums the stored byte counts of all cached bundles, giving 0 when none are cached; in the
    /// default unchecked context the int total wraps once it passes int.MaxValue.
    /// </summary>
    public static int Loaded_AssetBundleSize()
    {
        int tmpSize = 0;

        foreach (AssetBox tmpBox in dictionary_Asset.Values)
        {
            tmpSize += tmpBox.size;
        }

        return tmpSize;
    }

    #endregion
}
