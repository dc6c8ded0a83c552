/*
 * Loads asset bundles from a per-platform folder under StreamingAssets, keeping pending async
 * loads in one dictionary and finished bundles in another, both keyed by AssetBundleNames. Init
 * must run first, because it builds the base path that every load appends a bundle name to. Update
 * moves each finished async request into the loaded table. The asset and scene loaders below only
 * act on names already in that table. The single instance is added lazily to the object named
 * "Manager".
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;



public class AssetBundleManager : MonoBehaviour
{

    /// <summary>
    /// Filled on first access to Instance and shared by every caller.
    /// </summary>
    private static AssetBundleManager m_Instance;
    public const string AssetBundlesFodlerName = "AssetBundles";
    /// <summary>
    /// Set by Init to StreamingAssets/AssetBundles/&lt;platform&gt;/ with a trailing slash, so a
    /// bundle name can be appended directly.
    /// </summary>
    string m_LoadingAssetPath;
    AssetBundleManifest m_AssetBundleManifest;
    /// <summary>
    /// Bundles ready for use; every loader checks this table first so a name is loaded only once.
    /// </summary>
    Dictionary<AssetBundleNames, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<AssetBundleNames, LoadedAssetBundle>();
    /// <summary>
    /// Async loads still in flight; Update removes each entry once its request is done.
    /// </summary>
    Dictionary<AssetBundleNames, AssetBundleCreateRequest> m_AssetBundleRequests = new Dictionary<AssetBundleNames, AssetBundleCreateRequest>();

    public static AssetBundleManager Instance
    {
        get
        {
            // GameObject.Find returns null when no active object is named "Manager", so such an
            // object must exist before the first access.
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("Manager").gameObject.AddComponent<AssetBundleManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// True while any asynchronous bundle load is still pending.
    /// </summary>
    public bool IsLoadAseetBundle
    {
        get
        {
            return m_AssetBundleRequests.Count > 0;
        }
    }

    /// <summary>
    /// The editors load their desktop player's bundles. Any platform not listed returns null, and
    /// Path.Combine in Init throws on a null argument.
    /// </summary>
    public static string GetPlatformName()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "OSX";

            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Gives false and null while a bundle's async load is still pending, not only when it was
    /// never requested.
    /// </summary>
    public bool GetLoadedAssetBundle(AssetBundleNames AssetBundleName, out LoadedAssetBundle LoadedAssetBundle)
    {
        LoadedAssetBundle = null;
        if (!m_LoadedAssetBundles.TryGetValue(AssetBundleName, out LoadedAssetBundle))
        {
            return false;
        }
        return true;
    }
    #region 初始化
    public void Init()
    {
        // On Android, for example, this yields <streamingAssetsPath>/AssetBundles/Android/, and
        // the manifest bundle is the file named Android inside it.
        m_LoadingAssetPath = Path.Combine(Application.streamingAssetsPath, AssetBundlesFodlerName);
        m_LoadingAssetPath = Path.Combine(m_LoadingAssetPath, GetPlatformName()) + "/";

        m_AssetBundleManifest = AssetBundle.LoadFromFile(m_LoadingAssetPath + GetPlatformName()).mainAsset as AssetBundleManifest;
    }
    #endregion

    #region 加载

    /// <summary>
    /// Returns null if the bundle is already loaded, or the existing request if one is pending, so
    /// the same file is never opened twice.
    /// </summary>
    public AssetBundleCreateRequest LoadAssetBundleAsync( AssetBundleNames assetBundleName )
    {
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
        {
            return null;
        }

        AssetBundleCreateRequest Request;
        if (m_AssetBundleRequests.TryGetValue(assetBundleName, out Request))
        {
            return Request;
        }
        Request = AssetBundle.LoadFromFileAsync(m_LoadingAssetPath + assetBundleName);
        m_AssetBundleRequests.Add(assetBundleName, Request);

        return Request;
    }

    /// <summary>
    /// Does nothing if the bundle is loaded or an async load for it is pending, so the bundle can
    /// still be unavailable right after this returns.
    /// </summary>
    public void LoadAssetBundle(AssetBundleNames assetBundleName)
    {
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName))
        {

            return;
        }

        AssetBundleCreateRequest Request;
        if (m_AssetBundleRequests.TryGetValue(assetBundleName, out Request))
        {
            return;
        }
        m_LoadedAssetBundles.Add(assetBundleName, new LoadedAssetBundle(AssetBundle.LoadFromFile(m_LoadingAssetPath + assetBundleName)));
    }

    private List<AssetBundleNames> m_DeleteAssetBundle = new List<AssetBundleNames>();
    /// <summary>
    /// Finished keys are collected first and removed in a second pass, because a dictionary cannot
    /// be changed while foreach walks it.
    /// </summary>
    void Update()
    {
        m_DeleteAssetBundle.Clear();
        foreach( var p in m_AssetBundleRequests )
        {
            if(p.Value.isDone)
            {
                m_LoadedAssetBundles.Add(p.Key, new LoadedAssetBundle(p.Value.assetBundle));
                m_DeleteAssetBundle.Add(p.Key);
            }
        }

        for( int i = 0; i < m_DeleteAssetBundle.Count; ++i )
        {
            m_AssetBundleRequests.Remove(m_DeleteAssetBundle[i]);
        }
    }

    #endregion

    #region 加载Asset

    /// <summary>
    /// Logs and returns null only when the bundle is not loaded; an asset name missing from a
    /// loaded bundle returns null without a log.
    /// </summary>
    public T LoadAsset<T>( AssetBundleNames AssetBundleName, string AssetName ) where T : UnityEngine.Object
    {

        LoadedAssetBundle loadedAssetBundle;
        if (GetLoadedAssetBundle(AssetBundleName, out loadedAssetBundle))
        {
            return loadedAssetBundle.m_AssetBundle.LoadAsset<T>(AssetName);
        }
        Debug.LogError("There is no asset with name \"" + AssetName + "\" in loadedAssetBundle " + AssetBundleName);
        return null;
    }

    /// <summary>
    /// Returns null with no log when the bundle is not loaded; otherwise the caller polls the
    /// operation, whose IsDown hands the asset to CallBack.
    /// </summary>
    public LoadAssetOperationBase LoadAssetAsync<T>(AssetBundleNames AssetBundleName, string AssetName, LoadFinishCallBack CallBack = null) where T : UnityEngine.Object
    {
        LoadAssetOperationBase Operationbase = null;
        LoadedAssetBundle loadedAssetBundle;
        if (GetLoadedAssetBundle(AssetBundleName, out loadedAssetBundle))
        {
            Operationbase = new LoadAssetOperation(loadedAssetBundle.m_AssetBundle.LoadAssetAsync<T>(AssetName), CallBack);
        }

        return Operationbase;
    }
    #endregion

    #region 加载Level

    public void LoadLevel(AssetBundleNames AssetBundleName, string LevelName, LoadSceneMode LoadMode = LoadSceneMode.Single)
    {
        if (m_LoadedAssetBundles.ContainsKey(AssetBundleName))
        {
            SceneManager.LoadScene(LevelName, LoadMode);
        }
        else
        {
            Debug.LogError("There is no AssetBundle with name \"" + AssetBundleName);
        }

    }

    /// <summary>
    /// When the bundle check passes, the LoadLevelOperation constructor starts the scene load at
    /// once; null is returned otherwise.
    /// </summary>
    public LoadOperationBase LoadLevelAsync(AssetBundleNames AssetBundleName, string LevelName, LoadSceneMode LoadMode = LoadSceneMode.Single, System.Action CallBack = null)
    {
        LoadOperationBase Operationbase = null;
        if( m_LoadedAssetBundles.ContainsKey(AssetBundleName))
        {
            Operationbase = new LoadLevelOperation(LevelName, LoadMode, CallBack);
        }
        else
        {
            Debug.LogError("There is no AssetBundle with name \"" + AssetBundleName);
        }
        return Operationbase;
    }

    #endregion
}
