/*
 * Resets UFE's story mode progress every time this object is enabled.
 */
using UnityEngine;

public class ResetStoryMode : MonoBehaviour {

	#region Unity Methods
	void OnEnable () {
		UFE.ResetStoryMode();
	}
	#endregion
}
