/*
 * Loads the dragon-soul count from PlayerPrefs on Awake and saves it whenever Update detects a
 * change.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class DragonSouls : Singleton<DragonSouls> {

	int lastDragonSouls;
	public int dragonSouls = 50;

	void Awake () {
		dragonSouls = PlayerPrefs.GetInt("dragonSoulsValue", dragonSouls);
	}

	void Update () {
		// Starting at 0, lastDragonSouls makes the first frame save any nonzero count.
		if (dragonSouls != lastDragonSouls) {
			lastDragonSouls = dragonSouls;
			PlayerPrefs.SetInt("dragonSoulsValue", dragonSouls);
		}
	}

}
