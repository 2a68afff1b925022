/*
 * Provides an OnClick(int) target for UI events; its body performs no action.
 */
using UnityEngine;

public class UnlockClickRedirection : MonoBehaviour {

	public void OnClick (int id) {
	}
}
