using UnityEngine;
using System.Collections;
using System;

public class VideosToWatchRestoration : MonoBehaviour {

	/// <summary>
	/// How many videos the player gets on each new UTC day.
	/// </summary>
	public int dailyAmount = 5;

	public static int lastRestorationSinceEpoch;

	/// <summary>
	/// The coroutine checks again every 60 seconds, so the videos are restored within a minute after
	/// UTC midnight passes.
	/// </summary>
	public void Init (int lastRestorationSinceEpoch) {
		VideosToWatchRestoration.lastRestorationSinceEpoch = lastRestorationSinceEpoch;
		StartCoroutine (CheckMomentToRestore ());
	}

	private IEnumerator CheckMomentToRestore () {
		while (true) {
			int daysSinceEpoch = GetDaysPassed (PriledexUtils.CalculateEpochMillis (DateTime.UtcNow));
			// Only a strictly later day restores; today is recorded so it happens once a day.
			if (daysSinceEpoch > lastRestorationSinceEpoch) {
				ResourcesManager.VideosToWatch = dailyAmount;
				lastRestorationSinceEpoch = daysSinceEpoch;
			}
			yield return new WaitForSeconds(60);
		}
	}

	/// <summary>
	/// Whole UTC days since the epoch. For example, 172800000 ms gives 2.
	/// </summary>
	private int GetDaysPassed (long millis) {
		long millisecondsPerDay = 86400000;
		int days = (int) (millis/ millisecondsPerDay);
		return days;
	}
}
