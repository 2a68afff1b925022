using UnityEngine;

public class FixPCShadows : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        // Takes the first Light found on this object or its children; with none present, the
        // following lines throw.
        Light light = transform.GetComponentInChildren<Light>();
        // Rotate adds to the current rotation, so each Start call turns the light a further 40 and
        // 200 degrees.
        light.transform.Rotate(40f, 200f, 0f);
        light.shadows = LightShadows.Hard;
        light.intensity = 0.85f;
    }

    // Update is called once per frame
	void Update () {
	
	}
}
