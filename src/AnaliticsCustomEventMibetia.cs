using UnityEngine;

public class AnaliticsCustomEventMibetia : MonoBehaviour {

	public bool onStart; 
	public string name;
	// Use this for initialization
	void Start () {


		// When onStart is false, the screen hit is sent only when SendEvent is called.
		if (onStart) {
			
			SendEvent (); 
		}
	}

	public void SendEvent () {
		Analytics.gua.sendAppScreenHit(name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
