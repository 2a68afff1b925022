/*
 * Binds one ad network's downloaded settings to its video, interstitial and banner support
 * components on the same GameObject. Initialize stores the info, captures the supports and warns
 * if there are none, then throws if the serialized id or name differs from the info. Next it
 * copies codes and priorities into the supports, stores the app code, runs the subclass's
 * InitializePlatform and finally initializes each support. The support accessors throw when a
 * support is absent, so callers check the matching Has property first.
 */
using System;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Base class for AdsPlatform. Ads Platforms are parent GameObjects that will contain the supports. To create a new 
    /// Ads Platform, this class must be inherited and the protected method InitializePlatform overriten.
    /// </summary>
    public abstract class BaseAdsPlatform : MonoBehaviour
    {

        #region ATTRIBUTES

        /// <summary>
        /// Set in the Inspector and checked against the downloaded info in Initialize.
        /// </summary>
        [SerializeField]
        protected string platformName;
        [SerializeField]
        protected int id;
        /// <summary>
        /// Assigned just before InitializePlatform, so subclasses can read it there.
        /// </summary>
        protected string appCode;
        private VideoAdsSupport videoAdsSupport;
        private InterstitialSupport interstitialSupport;
        private BannerSupport bannerSupport;
        private PlatformInfo platformInfo;


        #endregion

        #region PROPERTIES

        public string PlatformName { get { return platformName; } }
        public int Id { get { return id; } }
        public VideoAdsSupport VideoAdsSupport
        {
            get
            {
                // Throws instead of returning null, so callers test HasVideoAdsSupport first.
                ThrowExceptionIfMissingSupport(videoAdsSupport);
                return videoAdsSupport;
            }
        }

        public bool HasVideoAdsSupport
        {
            // Unity's object-to-bool conversion turns a missing support into false.
            get { return videoAdsSupport; }
        }

        public InterstitialSupport InterstitialSupport
        {
            get
            {
                ThrowExceptionIfMissingSupport(interstitialSupport);
                return interstitialSupport;
            }
        }

        public bool HasInterstitialSupport
        {
            get { return interstitialSupport; }
        }

        public BannerSupport BannerSupport
        {
            get
            {
                ThrowExceptionIfMissingSupport(bannerSupport);
                return bannerSupport;
            }
        }

        public bool HasBannerSupport
        {
            get { return bannerSupport; }
        }

        public PlatformInfo PlatformInfo { get { return platformInfo; } }

        #endregion

        #region PUBLIC_METHODS

        //Initializes the platform and its supports
        public void Initialize(PlatformInfo platformInfo)
        {
            this.platformInfo = platformInfo;

            CaptureSupports();
            WarnIfNoSupports();
            // Both checks run before any support is configured, so a mismatch leaves the supports
            // without downloaded codes or priorities.
            ThrowExceptionIfIdMissmatch();
            ThrowExceptionIfNameMissmatch();
            ConfigureSupports();

            appCode = platformInfo.AppCode;
            // The platform is set up before its supports, so supports can rely on it in their own
            // Initialize.
            InitializePlatform();
            InitializeSupports();
        }

        #endregion

        #region PRIVATE_METHODS

        private void CaptureSupports()
        {
            // GetComponent looks only at this GameObject and returns one component of each type; a
            // support removed in its own Awake for the build target is not found.
            videoAdsSupport = GetComponent<VideoAdsSupport>();
            interstitialSupport = GetComponent<InterstitialSupport>();
            bannerSupport = GetComponent<BannerSupport>();
        }

        private void ConfigureSupports()
        {
            if (videoAdsSupport)
            {
                // The video support receives only a priority; no code is copied to it.
                videoAdsSupport.priority = platformInfo.VideoPriority;
            }
            if (interstitialSupport)
            {
                interstitialSupport.code = platformInfo.InterstitialCode;
                interstitialSupport.priority = platformInfo.InterstitialPriority;
            }
            if (bannerSupport)
            {
                bannerSupport.code = platformInfo.BannerCode;
                bannerSupport.priority = platformInfo.BannerPriority;
            }
        }

        private void InitializeSupports()
        {
            if (HasVideoAdsSupport) {
                videoAdsSupport.Initialize();
            }
            if (HasInterstitialSupport)
            {
                interstitialSupport.Initialize();
            }
            if (HasBannerSupport)
            {
                bannerSupport.Initialize();
            }
        }

        private void ThrowExceptionIfIdMissmatch()
        {
            // For example, serialized id 3 with IdAdsPlatform 4 throws and stops Initialize.
            if(platformInfo.IdAdsPlatform != id)
            {
                throw new Exception("AdsPlatform id mismatch. AdsPlatform id: " + id + "; PlatformInfo id: " + platformInfo.IdAdsPlatform);
            }
        }

        private void ThrowExceptionIfNameMissmatch()
        {
            if (platformInfo.Name != platformName)
            {
                throw new Exception("AdsPlatform name mismatch. AdsPlatform name: " + platformName + "; PlatformInfo name: " + platformInfo.Name);
            }
        }

        private void ThrowExceptionIfMissingSupport(BaseAdsSupport adsSupportToCheck)
        {
            if(!adsSupportToCheck)
            {
                throw new Exception("Trying to access missing AdsSupport.");
            }
        }

        private void WarnIfNoSupports()
        {
            // Only warns, so a platform without supports still initializes and adds nothing to the
            // manager's lists.
            if(!videoAdsSupport && !interstitialSupport && !bannerSupport)
            {
                Debug.LogWarning("No AdsSupport added for this AdsPlatform.");
            }
        }

        //Abstract method to be implemented by the different platforms. It creates a new pltaform started with the 
        //configuration provided in this class
        protected abstract void InitializePlatform();

        #endregion

    }
}
