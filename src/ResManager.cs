using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads textures from streaming assets and hands them back through a callback; it runs its loads
/// on its own object, kept across scenes.
/// </summary>
public class ResManager : MonoBehaviour
{
    public enum AssetType
    {
        Texture2D
    }

    public enum AssetPath
    {
        StreamingAssets
    }

    public class Asset
    {
        public string path;
        public Texture2D texture;

        public Asset(string path, AssetType type, AssetPath folder)
        {
            this.path = path;
        }
    }

    private static ResManager m_instance;

    public static ResManager Instance
    {
        get
        {
            if (!m_instance)
            {
                GameObject go = new GameObject("ResManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<ResManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Prefix for paths relative to streaming assets, as in new WWW(streamingAssetPath + url).
    /// </summary>
    public static string streamingAssetPath
    {
        get { return Application.streamingAssetsPath + "/"; }
    }

    /// <summary>
    /// Calls back with asset.texture set once loaded; a missing file is logged and not called back.
    /// </summary>
    public void LoadAsset(Asset asset, Action<Asset> callback)
    {
        StartCoroutine(Load(asset, callback));
    }

    internal static IEnumerator Load(Asset asset, Action<Asset> callback)
    {
        WWW www = new WWW(streamingAssetPath + asset.path);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error + " " + asset.path);
        }
        else
        {
            asset.texture = www.texture;
            callback(asset);
        }
        www.Dispose();
    }
}
