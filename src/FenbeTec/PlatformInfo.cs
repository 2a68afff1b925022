using System;

namespace FenbeTec
{
    /// <summary>
    /// One ad network's entry in the downloaded setup; Name and IdAdsPlatform must match a child
    /// BaseAdsPlatform.
    /// </summary>
    [Serializable]
    public class PlatformInfo
    {
        #region ATTRIBUTES

        public string Name;
        public int IdAdsPlatform;
        public string AppCode;
        public int VideoPriority;
        public string InterstitialCode;
        public int InterstitialPriority;
        public string BannerCode;
        public int BannerPriority;

        #endregion
    }
}
