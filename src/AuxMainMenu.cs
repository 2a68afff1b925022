using UnityEngine;

public class AuxMainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void DisableMainMenu () {
		gameObject.SetActive(false);
	}

	public void EnableMainMenu () {
		gameObject.SetActive(true);
	}

	public void GoToDailyEvent () {
		// The "DailyEvent" scene must be in the build settings, or loading fails.
		Application.LoadLevel("DailyEvent");
	}
}
