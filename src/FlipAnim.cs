using UnityEngine;

/// <summary>
/// Resets the X scale to -1 every frame, so any other scale applied to this object is overwritten.
/// </summary>
public class FlipAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        transform.localScale = new Vector3(-1, 1, 1);
	}
}
