/*
 * Declares what every ad network's video support must provide and owns the three result events.
 * Subclasses fire these through the protected Raise methods, because only the declaring class may
 * invoke an event.
 */
using System;

namespace FenbeTec
{
    //Class that define the common structure to video ads between all the platforms used
    public abstract class VideoAdsSupport : BaseAdsSupport
    {
        #region EVENTS

        /// <summary>
        /// Each event starts with an empty handler, so raising it never meets null, even with no
        /// subscriber.
        /// </summary>
        public event Action OnVideoAdComplete = () => { };
        public event Action OnVideoAdSkip = () => { };
        public event Action OnVideoAdFail = () => { };

        #endregion

        #region PUBLIC_METHODS

        public abstract void ShowVideoAd();
        public abstract void ShowRewardedVideoAd();
        public abstract bool IsRewardedAvailable();

        #endregion

        #region PROTECTED_METHODS

        protected void RaiseVideoAdComplete() { OnVideoAdComplete(); }
        protected void RaiseVideoAdSkip() { OnVideoAdSkip(); }
        protected void RaiseVideoAdFail() { OnVideoAdFail(); }

        #endregion
    }
}
