/*
 * Tracks whether the daily event is open by comparing today's UTC day number since the epoch with
 * the last stored one. Init stores that day, sets the flag, and starts a coroutine that recomputes
 * it every 60 seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class DailyEventRestoration : MonoBehaviour {

	public delegate void DailyEventChangeAction (bool newValue);
	public static event DailyEventChangeAction OnDailyEventEnabledChange;

	public static int lastDailyEventDaySinceEpoch;

	private static bool dailyEventEnabled;
	public static bool DailyEventEnabled {
		get { 
			return dailyEventEnabled;
		}
		// Raises the change event on every assignment, even with an unchanged value, so listeners
		// hear from the refresh loop once a minute.
		set { 
			dailyEventEnabled = value;
			if (OnDailyEventEnabledChange != null) {
				OnDailyEventEnabledChange (value);
			}
		}
	}

	public void Init (int lastDailyEventDaySinceEpoch) {
		DailyEventRestoration.lastDailyEventDaySinceEpoch = lastDailyEventDaySinceEpoch;
		DailyEventEnabled = IsNewDay ();
		StartCoroutine (CheckMomentToRefresh ());
	}

	


	public void SetDayFromMillis (long millis) {
		lastDailyEventDaySinceEpoch = GetDaysPassed (millis);
	}

	private IEnumerator CheckMomentToRefresh () {
		while (true) {
			if (IsNewDay ()) {
				DailyEventEnabled = true;
			} else {
				DailyEventEnabled = false;
			}
			yield return new WaitForSeconds(60);
		}
	}

	/// <summary>
	/// Integer division drops the partial day: 172,800,001 ms gives day 2.
	/// </summary>
	private int GetDaysPassed (long millis) {
		long millisecondsPerDay = 86400000;
		int days = (int) (millis/ millisecondsPerDay);
		return days;
	}

	private bool IsNewDay () {
		long millis = PriledexUtils.CalculateEpochMillis (DateTime.UtcNow);
		int daysSinceEpoch = GetDaysPassed (millis);
		return daysSinceEpoch > lastDailyEventDaySinceEpoch;
	}
}
