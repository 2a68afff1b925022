/*
 * Turns emission on or off together for each particle system in spark; particles already emitted
 * keep playing.
 */
using UnityEngine;

public class SparkAnim : MonoBehaviour {
	public ParticleSystem[] spark = new ParticleSystem[3];

	public void EnableSpark () {
		foreach (ParticleSystem item in spark) {
			item.enableEmission = true;
		}
	}

	public void DisableSpark () {
		foreach (ParticleSystem item in spark) {
			item.enableEmission = false;
		}
	}

}
