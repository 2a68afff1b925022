using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Base class to encapsulate common behaviour for the different kind of AdsSupport. tipically Video, Interstitial and Banner.
    /// </summary>
    public abstract class BaseAdsSupport : MonoBehaviour
    {

        #region ATTRIBUTES

        [HideInInspector]
        public string code;
        [HideInInspector]
        public int priority;
        public bool supportForAndroid;
        public bool supportForIOS;

        #endregion

        //Initalizes the Support
        #region PUBLIC_METHODS

        public abstract void Initialize();
        public abstract bool IsAvailable();

        #endregion

        #region UNITY_METHODS

        /// <summary>
        /// Only the Android flag is checked, so a support without it is removed at start whatever
        /// the build target; supportForIOS is never read here.
        /// </summary>
        private void Awake()
        {
            if (!supportForAndroid)
            {
                DestroyImmediate(this);
            }
        }
    }

        #endregion
}
