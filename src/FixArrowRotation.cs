using UnityEngine;

/// <summary>
/// Sets a fixed local tilt every frame, so any rotation applied elsewhere is overwritten the next
/// frame.
/// </summary>
public class FixArrowRotation : MonoBehaviour {

    public bool arrowDown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // True tilts the arrow 5 degrees one way about X, false tilts it 5 degrees the other way;
	    // Y stays at 90.
	    if (arrowDown)
	        transform.localEulerAngles = new Vector3(5f,90f,0f);
        else 
            transform.localEulerAngles = new Vector3(-5f,90f,0f);
	}
}
