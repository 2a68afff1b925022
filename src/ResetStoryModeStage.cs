using UnityEngine;

public class ResetStoryModeStage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sets stage straight to zero without going through modify, so the AI input frequency is
		// left as it was.
		Singleton<AnaliticsStoryMode>.Instance.stage = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
