using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Xft;

public class CalcSpeed : MonoBehaviour {
	private Vector3 lastPosition = Vector3.zero;//latest stored position
	private float dispSpeed; // speed
	public XWeaponTrail xWeapon;
	/// <summary>
	/// This is static, so setting it fires the trail on every CalcSpeed instance at once.
	/// </summary>
	public static bool activateTrail = false;

	// Use this for initialization
	void Start () 
	{
		xWeapon.Deactivate ();
	}
	
	/// <summary>
	/// Speed is in units per step time. The first step measures from the origin, because
	/// lastPosition starts at zero.
	/// </summary>
	void FixedUpdate () 
	{
		//find current speed
		dispSpeed = (transform.position - lastPosition).magnitude / Time.deltaTime;

		//store latest position
		lastPosition = transform.position;
	}
	void Update()
	{
		//actueve trail
		if (activateTrail) 
		{
			xWeapon.Activate();

			StartCoroutine(MyCoroutine());
		}

	}

	IEnumerator MyCoroutine(){
		// Resumes at the end of this frame, after every CalcSpeed's Update has seen the flag, so the
		// flag is cleared before the next frame's Update could fire the trail a second time.
		yield return new WaitForEndOfFrame();
		xWeapon.StopSmoothly (0.3f);

		activateTrail = false;
				
	}
	 
	public void DoTrail(){
	}
}
