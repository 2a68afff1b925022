using UnityEngine;

/// <summary>
/// Holds the player's resources. The values are static, so they outlive scenes; every set raises
/// that resource's change event with the new value, even when it stays the same.
/// </summary>
public class ResourcesManager : MonoBehaviour {

	public delegate void ResourceChangeAction (int newValue);
	public static event ResourceChangeAction OnEnergyChange;
	public static event ResourceChangeAction OnMaxEnergyChange;
	public static event ResourceChangeAction OnPlutoniumChange;
	public static event ResourceChangeAction OnGoldChange;
	public static event ResourceChangeAction OnXPChange;
	public static event ResourceChangeAction OnVideosToWatchChange;

	private static int energy;
	private static int maxEnergy = 10;
	private static int plutonium;
	private static int gold;
	private static int xp;
	private static int videosToWatch;

	/// <summary>
	/// Never above MaxEnergy, e.g. 9 + 3 with a max of 10 gives 10; nothing else is clamped.
	/// </summary>
	public static int Energy {
		get { 
			return energy;
		}
		set { 
			energy = value > maxEnergy ? maxEnergy : value;
			if (OnEnergyChange != null) {
				OnEnergyChange (energy);
			}
		}
	}

	public static int MaxEnergy {
		get { 
			return maxEnergy;
		}
		set { 
			maxEnergy = value;
			if (OnMaxEnergyChange != null) {
				OnMaxEnergyChange (value);
			}
		}
	}

	public static int Plutonium {
		get { 
			return plutonium;
		}
		set { 
			plutonium = value;
			if (OnPlutoniumChange != null) {
				OnPlutoniumChange (value);
			}
		}
	}

	public static int Gold {
		get { 
			return gold;
		}
		set { 
			gold = value;
			if (OnGoldChange != null) {
				OnGoldChange (value);
			}
		}
	}

	public static int XP {
		get { 
			return xp;
		}
		set { 
			xp = value;
			if (OnXPChange != null) {
				OnXPChange (value);
			}
		}
	}

	public static int VideosToWatch {
		get { 
			return videosToWatch;
		}
		set { 
			videosToWatch = value;
			if (OnVideosToWatchChange != null) {
				OnVideosToWatchChange (value);
			}
		}
	}

	/// <summary>
	/// Records the purchase by saving the game.
	/// </summary>
	public void BuyCharacter () {
		PlayerDataManager.Instance.BuildAndSavePlayerData ();
	}
}
