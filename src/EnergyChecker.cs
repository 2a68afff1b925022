/*
 * Gates combat on energy and runs the out-of-energy panel, creating it under the Canvas and
 * handling its three buttons. Watching an ad subscribes to the ad manager's complete, fail and
 * skip events, and whichever fires removes all three handlers. A completed ad applies the energy
 * reward, then notifies OnVideoEnd listeners or, if there are none, shows the reward panel. The
 * close button invokes OnPanelClose and then clears both static callbacks, so callers must
 * register them again for the next panel.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using FenbeTec;

public class EnergyChecker : Singleton<EnergyChecker> {

    public GameObject energyPanelPrefab;

    /// <summary>
    /// Energy spent per combat: with 2, an energy of 1 fails IsThereEnoughEnergyForCombat and an
    /// energy of 2 passes.
    /// </summary>
    public static readonly int combatCost = 2;

    private GameObject energyPanel;

    public static event Action OnVideoEnd;

    public static Action OnPanelClose;

    public bool IsThereEnoughEnergyForCombat(){
        return ResourcesManager.Energy >= combatCost;
    }

    public void ShowEnergyPanel(){
        energyPanel = Instantiate(energyPanelPrefab);
        energyPanel.GetComponent<RectTransform>().SetParent(GameObject.Find("Canvas").transform, false);
    }

    public void OnClosePanelClick(){
        print("OnClosePanelClick");
        HideEnergyPanel();

        if(OnPanelClose != null){
            OnPanelClose();
        }

        OnPanelClose = null;
        OnVideoEnd = null;
    }

    public void OnWatchVideoPanelClick(){
        print("OnWatchVideoPanelClick");
        // Removing each handler before adding it keeps repeated clicks from registering the same
        // handler twice.
        AdsManager.Instance.OnAdShowComplete -= OnVideoWatched;
        AdsManager.Instance.OnAdShowComplete += OnVideoWatched;

        AdsManager.Instance.OnAdShowFail -= OnVideoNotWatched;
        AdsManager.Instance.OnAdShowSkip -= OnVideoNotWatched;

        AdsManager.Instance.OnAdShowFail += OnVideoNotWatched;
        AdsManager.Instance.OnAdShowSkip += OnVideoNotWatched;

        AdsManager.Instance.ShowRewardedVideoAd();
    }

    private void OnVideoNotWatched(){
        AdsManager.Instance.OnAdShowComplete -= OnVideoWatched;
        AdsManager.Instance.OnAdShowFail -= OnVideoNotWatched;
        AdsManager.Instance.OnAdShowSkip -= OnVideoNotWatched;
    }

    private void OnVideoWatched(){
        AdsManager.Instance.OnAdShowComplete -= OnVideoWatched;
        AdsManager.Instance.OnAdShowFail -= OnVideoNotWatched;
        AdsManager.Instance.OnAdShowSkip -= OnVideoNotWatched;

        HideEnergyPanel();

        RewardInfo _rewardInfo = RewardSystem.CalculateRewardForWatchingVideoEnergy();

        RewardSystem.Instance.AplyReward(_rewardInfo);

        // When listeners exist, they handle the follow-up in place of the reward panel.
        if(OnVideoEnd != null){
            OnVideoEnd();
        }else{
            RewardSystem.Instance.ShowPanel(_rewardInfo);
        }
    }

    public void OnGoToShopPanelClick(){
        print("OnGoToShopPanelClick");
        HideEnergyPanel();
        UFE.StartCreditsScreen();
    }

    public void HideEnergyPanel(){
        Destroy(energyPanel);
    }

    private void OnDestroy(){
        AdsManager.Instance.OnAdShowComplete -= OnVideoWatched;
        AdsManager.Instance.OnAdShowFail -= OnVideoNotWatched;
        AdsManager.Instance.OnAdShowSkip -= OnVideoNotWatched;
    }
}
