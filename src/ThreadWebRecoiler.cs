/*
 * Draws a line from a fixed point at posXGoal toward target, which ThreadWebCreator sets before
 * Start runs, and then removes its own object.
 */
using UnityEngine;

public class ThreadWebRecoiler : MonoBehaviour {

	public float posXGoal;
	public float goalTimer = 0.5f;
	public Transform target;
	float posXInit;
	float timer = 0;

	LineRenderer thread;
	Vector3 posGoal;
	// Use this for initialization
	void Start () {
		posXInit=this.transform.position.x;
		thread = this.gameObject.GetComponent<LineRenderer>();

		posGoal = new Vector3(posXGoal,this.transform.position.y,this.transform.position.z);
		thread.SetPosition(0,posGoal);
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			// Stops after goalTimer seconds, or once the target is within 1 unit of posXGoal in x;
			// the object is destroyed on the next frame.
			if (timer > goalTimer || Mathf.Abs (posXGoal - target.position.x) < 1) {
				target = null;
			} else {
				thread.SetPosition (1, target.position); 
				timer += Time.deltaTime;
			}
		} else {
			Destroy(this.gameObject);
		}
	}
}
