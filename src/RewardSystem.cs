using UnityEngine;

/// <summary>
/// Computes, grants and shows rewards.
/// </summary>
public class RewardSystem : Singleton<RewardSystem> {

	public RewardPanel rewardPanelPrefab;

	/// <summary>
	/// A watched energy video gives the energy of one combat and nothing else.
	/// </summary>
	public static RewardInfo CalculateRewardForWatchingVideoEnergy () {
		RewardInfo reward = new RewardInfo ();
		reward.title = "Energy";
		reward.energy = EnergyChecker.combatCost;
		return reward;
	}

	/// <summary>
	/// Grants the reward and saves, as a daily card does.
	/// </summary>
	public void AplyReward (RewardInfo reward) {
		ResourcesManager.Plutonium += reward.plutonium;
		ResourcesManager.Gold += reward.gold;
		ResourcesManager.XP += reward.xp;
		ResourcesManager.Energy += reward.energy;
		if (reward.unlockedCharacter != -1) {
			Singleton<CharacterManager>.Instance.UnlockCharacter (reward.unlockedCharacter);
		}
		Singleton<PlayerDataManager>.Instance.BuildAndSavePlayerData ();
	}

	public void ShowPanel (RewardInfo reward) {
		RewardPanel panel = Instantiate (rewardPanelPrefab);
		panel.GetComponent<RectTransform> ().SetParent (GameObject.Find ("Canvas").transform, false);
		panel.SetRewardData (reward);
	}
}
