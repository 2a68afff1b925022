using UnityEngine.Advertisements;

namespace FenbeTec
{
    /// <summary>
    /// Banners over Unity Ads, shown at the placement given as code.
    /// </summary>
    public class UnityAdsBannerSupport : BannerSupport
    {
        #region PUBLIC_METHODS

        //Nothing to set up: UnityAdsPlatform starts the SDK
        public override void Initialize()
        {
        }

        public override bool IsAvailable()
        {
            return Advertisement.IsReady(code);
        }

        public override void ShowBanner()
        {
            Advertisement.Banner.Show(code);
        }

        public override void HideBanner()
        {
            Advertisement.Banner.Hide();
        }

        #endregion
    }
}
