/*
 * Plays Unity Ads videos at two placements. The availability checks ask the SDK whether a
 * placement is ready. Both show methods go through Show, which passes OnShowResult as the result
 * callback, so each finished, skipped or failed ad becomes the matching base-class event.
 */
using UnityEngine.Advertisements;

namespace FenbeTec
{
    /// <summary>
    /// Video ads over Unity Ads. Videos get no code from the downloaded data, so the placements are
    /// serialized here.
    /// </summary>
    public class UnityAdsVideoSupport : VideoAdsSupport
    {
        #region ATTRIBUTES

        public string videoPlacement = "video";
        public string rewardedVideoPlacement = "rewardedVideo";

        #endregion

        #region PUBLIC_METHODS

        //Nothing to set up: UnityAdsPlatform starts the SDK
        public override void Initialize()
        {
        }

        /// <summary>
        /// Checks only the plain video placement; a caller wanting a rewarded video must ask
        /// IsRewardedAvailable instead.
        /// </summary>
        public override bool IsAvailable()
        {
            return Advertisement.IsReady(videoPlacement);
        }

        public override bool IsRewardedAvailable()
        {
            return Advertisement.IsReady(rewardedVideoPlacement);
        }

        public override void ShowVideoAd()
        {
            Show(videoPlacement);
        }

        public override void ShowRewardedVideoAd()
        {
            Show(rewardedVideoPlacement);
        }

        #endregion

        #region PRIVATE_METHODS

        private void Show(string placement)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = OnShowResult;
            Advertisement.Show(placement, options);
        }

        /// <summary>
        /// Both placements end here, so listeners get the same events for a plain and a rewarded
        /// video and cannot tell which one played.
        /// </summary>
        private void OnShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    RaiseVideoAdComplete();
                    break;
                case ShowResult.Skipped:
                    RaiseVideoAdSkip();
                    break;
                case ShowResult.Failed:
                    RaiseVideoAdFail();
                    break;
            }
        }

        #endregion
    }
}
