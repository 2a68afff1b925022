using UnityEngine.Advertisements;

namespace FenbeTec
{
    /// <summary>
    /// Unity Ads network: its supports are UnityAdsVideoSupport, UnityAdsInterstitialSupport and
    /// UnityAdsBannerSupport on this same GameObject.
    /// </summary>
    public class UnityAdsPlatform : BaseAdsPlatform
    {
        #region PRIVATE_METHODS

        //Starts the Unity Ads SDK with the downloaded app code
        protected override void InitializePlatform()
        {
            Advertisement.Initialize(appCode);
        }

        #endregion
    }
}
