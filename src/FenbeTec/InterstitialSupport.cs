using System;

namespace FenbeTec
{
    //Class that define the common structure to interstitials between all the platforms used
    public abstract class InterstitialSupport : BaseAdsSupport
    {
        #region EVENTS

        public event Action OnInterstitialClose = () => { };
        public event Action OnInterstitialFail = () => { };

        #endregion

        #region PUBLIC_METHODS

        public abstract void ShowInterstitial();

        #endregion

        #region PROTECTED_METHODS

        protected void RaiseInterstitialClose() { OnInterstitialClose(); }
        protected void RaiseInterstitialFail() { OnInterstitialFail(); }

        #endregion
    }
}
