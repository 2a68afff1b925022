using UnityEngine;

public class AuxCode : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Requires a Camera on this object and sets its far clip to 1000 units once.
		GetComponent<Camera> ().farClipPlane = 1000;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
