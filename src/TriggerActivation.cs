/*
 * Plays trainSound once each time it is enabled, and plays train's clip when a collider tagged
 * Train enters.
 */
using UnityEngine;

public class TriggerActivation : MonoBehaviour {

	public AudioClip trainSound;
	public AudioSource train;
	
	void OnEnable()
	{
		train.PlayOneShot(trainSound);
	}

	void Update () {
	}
	void OnTriggerEnter(Collider other){
		Debug.Log("Triggered");
		if (other.tag == "Train")
		{
			Debug.Log("Train hitted");
			train.Play();
		}

	}
	public void Test(){

	}
}
