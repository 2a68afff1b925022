using UnityEngine.Advertisements;

namespace FenbeTec
{
    /// <summary>
    /// Interstitials over Unity Ads, shown at the placement given as code; a finished or skipped ad
    /// counts as closed.
    /// </summary>
    public class UnityAdsInterstitialSupport : InterstitialSupport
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

        public override void ShowInterstitial()
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = OnShowResult;
            Advertisement.Show(code, options);
        }

        #endregion

        #region PRIVATE_METHODS

        private void OnShowResult(ShowResult result)
        {
            if (result == ShowResult.Failed)
            {
                RaiseInterstitialFail();
            }
            else
            {
                RaiseInterstitialClose();
            }
        }

        #endregion
    }
}
