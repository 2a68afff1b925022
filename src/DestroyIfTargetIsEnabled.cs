/*
 * Each frame, destroys its own GameObject as soon as target is itself active.
 */
using UnityEngine;

public class DestroyIfTargetIsEnabled : MonoBehaviour {

	public GameObject target;

	void Update () {
		if (target.activeSelf) {
			Destroy (this.gameObject);
		}
	}
}
