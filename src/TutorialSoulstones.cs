using UnityEngine;

public class TutorialSoulstones : MonoBehaviour {

	public GameObject toShow;

	// Use this for initialization
	void Start () {
		// The soulstone tutorial is shown once; the flag is stored on the first display.
		if (PlayerPrefs.GetString("TUTORIAL_SOULSTONES") != "no" && toShow != null) {
			toShow.SetActive(true);
			PlayerPrefs.SetString("TUTORIAL_SOULSTONES", "no");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
