/*
 * On Awake, runs a single check that only logs a warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveModeStoryProgress : MonoBehaviour {

	void Awake () {
		CheckAndSaveStoryProgress();
	}

	void CheckAndSaveStoryProgress () {
		Debug.LogWarning("This class is useless");
	}
}
