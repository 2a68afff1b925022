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
        /// A support without the flag of the build target (supportForIOS on iOS, else
        /// supportForAndroid) is removed at start.
        /// </summary>
        private void Awake()
        {
#if UNITY_IOS
            if (!supportForIOS)
#else
            if (!supportForAndroid)
#endif
            {
                DestroyImmediate(this);
            }
        }
    }

        #endregion
}
