using UnityEngine;

public class AnaliticsSendWin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Reports one win for the current stage when this object starts.
		Singleton<AnaliticsStoryMode>.Instance.SendWin();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
