/*
 * Downloads the asset bundle at BundleURL, or takes it from Unity's cache, and loads the named
 * GameObject from it asynchronously. It then unloads the bundle and disposes of the request.
 */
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
        // A higher version than the cached one downloads the bundle again.
        WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version);

        yield return www;

        AssetBundle bundle = www.assetBundle;

        AssetBundleRequest request = bundle.LoadAssetAsync(AssetName, typeof(GameObject));
        yield return request;

        GameObject obj = request.asset as GameObject;
        

        // Passing false keeps assets already loaded from the bundle alive.
        bundle.Unload(false);
        www.Dispose();
    }   
}
