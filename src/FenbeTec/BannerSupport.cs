using UnityEngine;
using UnityEngine.Advertisements;


namespace FenbeTec
{
    //Class that define the common structure to banners between all the platforms used
    public abstract class BannerSupport : BaseAdsSupport
    {
        #region PUBLIC_METHODS

        /// <summary>
        /// Implementations should tolerate being called when nothing is visible, since the manager
        /// hides the previous banner before every show.
        /// </summary>
        public abstract void ShowBanner();
        public abstract void HideBanner();

        #endregion
    }
}
