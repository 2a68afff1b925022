using UnityEngine;

public class AnaliticsSendLose : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reports one loss for the current stage when this object starts.
		Singleton<AnaliticsStoryMode> .Instance.SendLost();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
