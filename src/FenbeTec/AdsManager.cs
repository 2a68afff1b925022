/*
 * Turns the ad settings downloaded from a fixed URL into prioritised lists of video, interstitial
 * and banner supports, and routes each show request to the first available one. Initialize starts
 * the download coroutine. On success, OnDataDownloaded sets up every child platform, builds lists
 * sorted by ascending priority, subscribes to the supports' result events and creates the cooldown
 * timers. Only after all of that is isInitialized set and OnInitialize(true) raised. Show calls
 * set a showing flag, and any complete, skip or fail callback from a support clears both flags and
 * re-raises the matching public event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenbeTec
{
    public class AdsManager : Singleton<AdsManager>
    {

        #region ATTRIBUTES

        public const string adsInfoUrl = "http://ads.example/AdsAdmin/ws/getAppData.php";

        /// <summary>
        /// Blocks banners, interstitials and non-rewarded videos; rewarded videos ignore it.
        /// </summary>
        public bool isAdsFreeEnabled;

        private List<BaseAdsPlatform> adsPlatforms;
        /// <summary>
        /// Filled once by BuildSortedSupports, ordered from lowest to highest priority value; null
        /// until initialization succeeds.
        /// </summary>
        private List<VideoAdsSupport> sortedVideoAdsSupports;
        private List<InterstitialSupport> sortedInterstitialSupports;
        private List<BannerSupport> sortedBannerSupports;
        private VideoAdsSupport currentVideoAdsSupport;
        private InterstitialSupport currentInterstitialSupport;
        private BannerSupport currentBannerSupport;
        private GameAdvertisementInfo gameAdvertisementInfo;
        /// <summary>
        /// Null until CreateTimers runs, so every use is reached only after the isInitialized
        /// check.
        /// </summary>
        private AdsTimer videoAdsTimer;
        private AdsTimer interstitialTimer;
        /// <summary>
        /// Set when a show starts and cleared only by a support's complete, skip or fail callback,
        /// so a support that never reports back keeps further shows of that kind blocked.
        /// </summary>
        private bool isShowingVideo = false;
        private bool isShowingInterstitial = false;
        private bool isInitialized = false;

        #endregion

        #region EVENTS

        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check even
        /// when nobody subscribed.
        /// </summary>
        public event Action<bool> OnInitialize = (a) => { };
        public event Action OnAdShowComplete = () => { };
        public event Action OnAdShowSkip = () => { };
        public event Action OnAdShowFail = () => { };

        #endregion


        #region PROPERTIES

        /// <summary>
        /// These return the live internal lists, not copies, and are null before initialization
        /// succeeds.
        /// </summary>
        public List<VideoAdsSupport> VideoAdsSupports { get { return sortedVideoAdsSupports; } }
        public List<InterstitialSupport> InterstitialSupports { get { return sortedInterstitialSupports; } }
        public List<BannerSupport> BannerSupports { get { return sortedBannerSupports; } }
        public bool IsAdsFreeEnabled { get { return isAdsFreeEnabled; } }

        #endregion


        #region PUBLIC_METHODS

        public void Initialize()
        {
            // A repeated call after success only warns and reports false; it does not download
            // again.
            if (isInitialized)
            {
                Debug.LogWarning("AdsManager already initialized.");
                OnInitialize(false);
                return;
            }
            // The result arrives later through OnDataDownloaded, so callers must wait for
            // OnInitialize before showing ads.
            StartCoroutine(PriledexAdsUtils.DownloadAdsInfo(adsInfoUrl, OnDataDownloaded));
        }

        public void EnableAdsFree()
        {
            isAdsFreeEnabled = true;
            // Hides a banner already on screen; DisableAdsFree does not bring it back, a new
            // ShowAvailableBanner call is needed.
            HideBanner();
        }

        public void DisableAdsFree()
        {
            isAdsFreeEnabled = false;
        }

        #region VIDEO_ADS

        public void ShowAvailableVideoAd()
        {
            if (IsVideoAdAvailable())
            {
                // The search runs again here after IsVideoAdAvailable, so the support shown is the
                // highest-priority one available at this moment.
                currentVideoAdsSupport = FindFirstAvailableVideoAdsSupport();
                isShowingVideo = true;
                // Starting the cooldown here means the next non-rewarded video is refused until
                // the configured wait time has passed.
                videoAdsTimer.Start();
                currentVideoAdsSupport.ShowVideoAd();
            }
            else {
                OnAdShowFail();
            }
        }

        public bool IsVideoAdAvailable()
        {
            // The isInitialized check comes first so the null timer is never touched before setup;
            // the support result is a Unity object, so null counts as false.
            return isInitialized && !isShowingVideo && videoAdsTimer.IsFinished() && FindFirstAvailableVideoAdsSupport() && !isAdsFreeEnabled;
        }

        public void ShowRewardedVideoAd()
        {
            if (IsRewardedVideoAdAvailable())
            {
                currentVideoAdsSupport = FindFirstAvailableRewardedVideoAdsSupport();
                isShowingVideo = true;
                // Rewarded videos neither start nor check the video timer.
                currentVideoAdsSupport.ShowRewardedVideoAd();
            }
            else {
                OnAdShowFail();
            }
        }

        public bool IsRewardedVideoAdAvailable()
        {
            // No ads-free or cooldown check here, so rewarded videos stay available when ads-free
            // is enabled.
            return isInitialized && !isShowingVideo && FindFirstAvailableRewardedVideoAdsSupport();
        }

        #endregion

        #region INTERSTITIAL_METHODS

        public void ShowAvailableInterstitial()
        {
            if (IsInterstitialAvailable())
            {
                currentInterstitialSupport = FindFirstAvailableInterstitialSupport();
                isShowingInterstitial = true;
                interstitialTimer.Start();
                currentInterstitialSupport.ShowInterstitial();
            }
            else {
                OnAdShowFail();
            }
        }

        public bool IsInterstitialAvailable()
        {
            return isInitialized && !isShowingInterstitial && interstitialTimer.IsFinished() && FindFirstAvailableInterstitialSupport() && !isAdsFreeEnabled;
        }

        #endregion

        #region BANNER_METHODS

        public void ShowAvailableBanner()
        {
            if (isAdsFreeEnabled || !isInitialized)
            {
                return;
            }
            // Hides the previous banner before choosing again, so at most one banner tracked here
            // is shown.
            if (currentBannerSupport)
            {
                currentBannerSupport.HideBanner();
            }
            // May become null when no banner support is available, leaving no banner shown.
            currentBannerSupport = FindFirstAvailableBannerSupport();
            if (currentBannerSupport)
            {
                currentBannerSupport.ShowBanner();
            }
        }

        public void HideBanner()
        {
            // The reference is kept after hiding, so a later ShowAvailableBanner hides it again
            // before choosing.
            if (currentBannerSupport && isInitialized)
            {
                currentBannerSupport.HideBanner();
            }
        }

        #endregion

        #endregion


        #region PRIVATE_METHODS

        /// <summary>
        /// On a failed download the manager stays uninitialized and Initialize may be called again.
        /// </summary>
        private void OnDataDownloaded(bool success, GameAdvertisementInfo gameAdvertisementInfo)
        {
            if (success)
            {
                this.gameAdvertisementInfo = gameAdvertisementInfo;
                InitializeAfterDataDownloaded();
            }
            else {
                OnInitialize(false);
            }
        }

        private void InitializeAfterDataDownloaded()
        {
            // Collects the platform components on this GameObject and its active children.
            adsPlatforms = new List<BaseAdsPlatform>(GetComponentsInChildren<BaseAdsPlatform>());

            // The order matters: supports get their priorities while platforms initialize, so
            // sorting must come after, and timers need the downloaded wait times.
            InitializePlatforms();
            BuildSortedSupports();
            RegisterSupportEvents();
            CreateTimers();

            isInitialized = true;
            OnInitialize(true);
        }

        private void CreateTimers()
        {
            interstitialTimer = new AdsTimer(gameAdvertisementInfo.WaitTimeInterstitial);
            videoAdsTimer = new AdsTimer(gameAdvertisementInfo.WaitTimeVideos);
        }

        private void InitializePlatforms()
        {
            WarnMissingAdsPlatforms();
            foreach (BaseAdsPlatform adsPlatform in adsPlatforms)
            {
                PlatformInfo platformInfo = FindPlatformInfoByName(adsPlatform.PlatformName);
                if (platformInfo != null)
                {
                    adsPlatform.Initialize(platformInfo);
                }
                else { 
                    // The exception stops initialization, so isInitialized stays false and
                    // OnInitialize(true) is never raised.
                    throw new Exception("No platformInfo provided for AdsPlatform " + adsPlatform.PlatformName);
                }
            }
        }

        private void BuildSortedSupports()
        {
            sortedVideoAdsSupports = new List<VideoAdsSupport>();
            sortedInterstitialSupports = new List<InterstitialSupport>();
            sortedBannerSupports = new List<BannerSupport>();
            foreach (BaseAdsPlatform adsPlatform in adsPlatforms)
            {
                if (adsPlatform.HasVideoAdsSupport)
                {
                    sortedVideoAdsSupports.Add(adsPlatform.VideoAdsSupport);
                }
                if (adsPlatform.HasInterstitialSupport)
                {
                    sortedInterstitialSupports.Add(adsPlatform.InterstitialSupport);
                }
                if (adsPlatform.HasBannerSupport)
                {
                    sortedBannerSupports.Add(adsPlatform.BannerSupport);
                }
                // Sorting after each add still leaves every list in ascending priority order once
                // the loop ends; List.Sort is not stable, so equal priorities have no fixed order.
                sortedVideoAdsSupports.Sort(ComparePriority);
                sortedInterstitialSupports.Sort(ComparePriority);
                sortedBannerSupports.Sort(ComparePriority);
            }
        }

        private void RegisterSupportEvents()
        {
            foreach (VideoAdsSupport adsSupport in sortedVideoAdsSupports)
            { 
                // Removing before adding keeps each handler attached exactly once even if
                // registration runs again.
                adsSupport.OnVideoAdComplete -= OnAdShowCompleted;
                adsSupport.OnVideoAdSkip -= OnAdShowSkiped;
                adsSupport.OnVideoAdFail -= OnAdShowFailed;
                adsSupport.OnVideoAdComplete += OnAdShowCompleted;
                adsSupport.OnVideoAdSkip += OnAdShowSkiped;
                adsSupport.OnVideoAdFail += OnAdShowFailed;
            }
            foreach (InterstitialSupport adsSupport in sortedInterstitialSupports)
            {
                adsSupport.OnInterstitialClose -= OnAdShowCompleted;
                adsSupport.OnInterstitialFail -= OnAdShowFailed;
                adsSupport.OnInterstitialClose += OnAdShowCompleted;
                adsSupport.OnInterstitialFail += OnAdShowFailed;
            }
        }

        private void OnAdShowCompleted()
        {
            // Both flags are cleared whichever ad type reported, since one handler serves video
            // and interstitial supports.
            isShowingVideo = isShowingInterstitial = false;
            OnAdShowComplete();
        }

        private void OnAdShowSkiped()
        {
            isShowingVideo = isShowingInterstitial = false;
            OnAdShowSkip();
        }

        private void OnAdShowFailed()
        {
            isShowingVideo = isShowingInterstitial = false;
            OnAdShowFail();
        }

        private int ComparePriority(BaseAdsSupport adsSupport1, BaseAdsSupport adsSupport2)
        {
            // Ascending order: priorities 2, 0, 1 sort to 0, 1, 2, so the support with value 0 is
            // tried first.
            return adsSupport1.priority.CompareTo(adsSupport2.priority);
        }

        private VideoAdsSupport FindFirstAvailableVideoAdsSupport()
        {
            // Returns the first support in priority order whose IsAvailable is true, or null when
            // none is, including when the list is empty.
            for (int i = 0;i < sortedVideoAdsSupports.Count;i++)
            {
                VideoAdsSupport adsSupport = sortedVideoAdsSupports[i];
                if (adsSupport.IsAvailable())
                {
                    return adsSupport;
                }
            }
            return null;
        }

        private VideoAdsSupport FindFirstAvailableRewardedVideoAdsSupport()
        {
            for (int i = 0; i < sortedVideoAdsSupports.Count; i++)
            {
                VideoAdsSupport adsSupport = sortedVideoAdsSupports[i];
                if (adsSupport.IsRewardedAvailable())
                {
                    return adsSupport;
                }
            }
            return null;
        }

        private InterstitialSupport FindFirstAvailableInterstitialSupport()
        {
            for (int i = 0; i < sortedInterstitialSupports.Count; i++)
            {
                InterstitialSupport adsSupport = sortedInterstitialSupports[i];
                if (adsSupport.IsAvailable())
                {
                    return adsSupport;
                }
            }
            return null;
        }

        private BannerSupport FindFirstAvailableBannerSupport()
        {
            for (int i = 0; i < sortedBannerSupports.Count; i++)
            {
                BannerSupport adsSupport = sortedBannerSupports[i];
                if (adsSupport.IsAvailable())
                {
                    return adsSupport;
                }
            }
            return null;
        }

        private BaseAdsPlatform FindPlatformByName(string platformName)
        {
            // Returns null when no platform has that name.
            return adsPlatforms.Find(adsPlatform => adsPlatform.PlatformName == platformName);
        }

        private PlatformInfo FindPlatformInfoByName(string platformInfoName)
        {
            return gameAdvertisementInfo.adsplatforms.Find(platformInfo => platformInfo.Name.Equals(platformInfoName));
        }

        private void WarnMissingAdsPlatforms() {
            // A downloaded entry without a matching platform only logs a warning, while a platform
            // without a matching entry throws in InitializePlatforms.
            foreach (PlatformInfo platformInfo in gameAdvertisementInfo.adsplatforms) {
                BaseAdsPlatform adsPlatform = FindPlatformByName(platformInfo.Name);
                if (!adsPlatform)
                {
                    Debug.LogWarning("No AdsPlatform found for PlatformInfo " + platformInfo.Name);
                }
            }
        }

        #endregion
    }
}
