/*
 * Energy panel buttons. The video button is enabled only if a rewarded ad is available when the
 * panel awakes, and each click forwards to the EnergyChecker singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyPanel : MonoBehaviour {

    void Awake(){
        Button _video = transform.FindChild("Options/Video").GetComponent<Button>();

        _video.interactable = FenbeTec.AdsManager.Instance.IsRewardedVideoAdAvailable();
    }

    public void OnClosePanelClick(){
        EnergyChecker.Instance.OnClosePanelClick();
    }

    public void OnWatchVideoPanelClick(){
        EnergyChecker.Instance.OnWatchVideoPanelClick();        
    }


    public void OnGoToShopPanelClick(){
        EnergyChecker.Instance.OnGoToShopPanelClick();
    }

}
