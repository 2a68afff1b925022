using UnityEngine;
using System.Collections;

public class GetAssetBundle : MonoBehaviour {

    public string BundleURL = "C:/Users/Mibetia/Desktop/flashnatobundle.manifest";
    public string AssetName;
    public int version;
    private string progress;

    void Start()
    {
        StartCoroutine(DownloadAndCache());
    }

    IEnumerator DownloadAndCache()
    {
        // Always asks for cache version 1, whatever the version field holds.
        WWW www = WWW.LoadFromCacheOrDownload(BundleURL, 1);

        yield return www;

        AssetBundle bundle = www.assetBundle;

        // Loads a fixed asset name, not AssetName.
        AssetBundleRequest request = bundle.LoadAssetAsync("flashnatobundle", typeof(GameObject));
        yield return request;

        GameObject obj = request.asset as GameObject;
        

        // Unload(false) frees the bundle but keeps assets that have already loaded.
        bundle.Unload(false);
        www.Dispose();
    }   
}
