using UnityEngine;

public class CamaraFarPlane : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
        // Needs a camera tagged MainCamera at Start. The far plane is set once, to 1000 units.
        Camera.main.farClipPlane = 1000f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
