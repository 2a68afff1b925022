/*
 * Each frame, scales the object uniformly in x and y along a sine wave between minScale and
 * maxScale, keeping z at 1.
 */
using UnityEngine;

public class ScaleOscilator : MonoBehaviour {

	public float maxScale = 1.2f;
	public float minScale = 1.0f;
	public float timeFactor = 1f;
	
	void Update () {
		float halfScaleRange = maxScale - (maxScale + minScale) * 0.5f;
		float halfScale = (maxScale + minScale) * 0.5f;

		float currentScale = halfScale + halfScaleRange * Mathf.Sin(Time.time * timeFactor);

		transform.localScale = new Vector3(currentScale, currentScale, 1);
	}
}
