/*
 * Shows or hides the child image whenever DailyEventRestoration reports a change. It applies the
 * current value at Awake and unsubscribes on destroy, so the static event no longer calls this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyEventButton : MonoBehaviour {

	void Awake () {
		DailyEventRestoration.OnDailyEventEnabledChange += HandleDailyEventEnabledChange;
		HandleDailyEventEnabledChange (DailyEventRestoration.DailyEventEnabled);
	}

	private void HandleDailyEventEnabledChange (bool value) {
		GetComponentInChildren<Image>().enabled = value;
	}

	private void OnDestroy () {
		DailyEventRestoration.OnDailyEventEnabledChange -= HandleDailyEventEnabledChange;
	}
}
