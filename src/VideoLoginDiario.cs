/*
 * Makes button b clickable each frame only while a rewarded video ad is available, and show_video
 * plays that ad. When the ads manager reports a completed ad, cardClicked is reset and
 * VideoWatched is called. The completion handler is attached only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoLoginDiario : MonoBehaviour
{
    public Button b;

    void Update()
    {
        b.interactable = Singleton<FenbeTec.AdsManager>.Instance.IsRewardedVideoAdAvailable();
    }

    public void show_video()
    {
        print("VideoLoginDiarion.show_video");
        Singleton<FenbeTec.AdsManager>.Instance.ShowRewardedVideoAd();
    }

    void showReward()
    {
        Singleton<GlobalVariables>.Instance.cardClicked = false;
        Singleton<GlobalVariables>.Instance.VideoWatched();
    }

    void OnEnable()
    {
        Singleton<FenbeTec.AdsManager>.Instance.OnAdShowComplete += OnAdShowCompleted;
    }

    void OnAdShowCompleted()
    {
        showReward();
    }

    void OnDisable()
    {
        Singleton<FenbeTec.AdsManager>.Instance.OnAdShowComplete -= OnAdShowCompleted;
    }

}
