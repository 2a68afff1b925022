{
  "WaitTimeInterstitial": 30,
  "WaitTimeVideos": 60,
  "adsplatforms": [
    {
      "Name": "UnityAds",
      "IdAdsPlatform": 1,
      "AppCode": "1234567",
      "VideoPriority": 1,
      "InterstitialCode": "video",
      "InterstitialPriority": 1,
      "BannerCode": "banner",
      "BannerPriority": 1
    }
  ]
}
