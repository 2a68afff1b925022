using System;
using System.Collections.Generic;

namespace FenbeTec
{
    /// <summary>
    /// Downloaded ads setup; field names match the keys of the ads-data JSON.
    /// </summary>
    [Serializable]
    public class GameAdvertisementInfo
    {
        #region ATTRIBUTES

        //Minimum gaps, in seconds, between interstitials and between non-rewarded videos
        public float WaitTimeInterstitial;
        public float WaitTimeVideos;
        public List<PlatformInfo> adsplatforms;

        #endregion
    }
}
