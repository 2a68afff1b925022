using System;
using System.Collections;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Downloads the ads setup (JSON with the field names of GameAdvertisementInfo).
    /// </summary>
    public static class PriledexAdsUtils
    {
        #region PUBLIC_METHODS

        //Run as a coroutine; calls back (false, null) on a download error, else (true, info)
        public static IEnumerator DownloadAdsInfo(string url, Action<bool, GameAdvertisementInfo> onDownloaded)
        {
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                onDownloaded(false, null);
            }
            else
            {
                onDownloaded(true, JsonUtility.FromJson<GameAdvertisementInfo>(www.text));
            }
        }

        #endregion
    }
}
