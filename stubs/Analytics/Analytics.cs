// Stand-in for the Google Universal Analytics plugin: Analytics.gua; each hit is logged and kept, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class Analytics
{
	public static readonly GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

public class GoogleUniversalAnalytics
{
	public readonly List<string> hits = new List<string>();

	public void sendAppScreenHit(string screenName)
	{
		hits.Add(screenName);
		Debug.Log("Analytics screen hit: " + screenName);
	}
}
