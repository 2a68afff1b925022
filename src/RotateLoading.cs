/*
 * Spins the object about Z at up to 500 degrees per second, scaled and signed by speed.
 */
using UnityEngine;



public class RotateLoading : MonoBehaviour {
	
	[Range(-1f, 1f)]
	public float speed;


	void Start () {
	}

	void Update () {

		transform.Rotate(0, 0, 500 * speed * Time.deltaTime);
	}
}
