/*
 * Draws a web thread from where the object started to where it is now, and removes the thread
 * after goalTimer seconds. Meanwhile it listens to UFE hits; if a Special Spiderpool hit lands,
 * its hitbox transform becomes the target. On destruction it unsubscribes and, when a target
 * exists, spawns a second line driven by ThreadWebRecoiler, handing over the start x, the target
 * and goalTimer.
 */
using UnityEngine;

public class ThreadWebCreator : MonoBehaviour {
	
	public LineRenderer thread;
	public float goalTimer = 0.5f;

	float posXInit;
	Material material;
	Transform target;
	float timer = 0;

	void Start () {
		thread.SetPosition(0, this.transform.position);
		posXInit = this.transform.position.x;
		// Kept for the recoil thread, as the renderer is destroyed before OnDestroy runs.
		material = thread.material;
		UFE.OnHit += OnHit;
	}
	
	void Update () {
		thread.SetPosition(1, this.transform.position);
		// The timer is checked before it grows, so removal comes on the frame after goalTimer is
		// passed.
		if (timer > goalTimer) {
			Destroy(thread);
			Destroy(this);
		}
		timer += Time.deltaTime;
	}

	void OnHit (HitBox strokeHitBox, MoveInfo move, CharacterInfo hitter) {
		if (move == null)
			return;
		// Only this move name sets a target; later matching hits replace it.
		if (move.moveName == "Special Spiderpool") {
			target = strokeHitBox.position;
		}
	}

	/// <summary>
	/// Runs when Destroy(this) takes effect, so a recorded target turns into the recoil thread.
	/// </summary>
	void OnDestroy () {
		UFE.OnHit -= OnHit;
		if (target != null) {
			GameObject secondThread = new GameObject ();
			secondThread.transform.position = this.transform.position;
			secondThread.AddComponent<LineRenderer> ();
			secondThread.GetComponent<LineRenderer> ().material = material;
			secondThread.GetComponent<LineRenderer> ().SetWidth (0.2f, 0.2f);
			secondThread.AddComponent<ThreadWebRecoiler> ();
			secondThread.GetComponent<ThreadWebRecoiler> ().posXGoal = posXInit;
			secondThread.GetComponent<ThreadWebRecoiler> ().target = target;
			secondThread.GetComponent<ThreadWebRecoiler> ().goalTimer = goalTimer;
		}
	}

}
