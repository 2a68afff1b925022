// Stand-in for the StartApp ads SDK (namespace StartApp): StartAppWrapper as called; no ad network is contacted.
// loadAd makes an ad ready; onBackPressed shows the ready ad (logged) and returns whether one was shown.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static bool adLoaded;

		public static void loadAd()
		{
			adLoaded = true;
		}

		public static bool onBackPressed(string gameObjectName)
		{
			if (!adLoaded) return false;
			adLoaded = false;
			Debug.Log("StartApp back ad shown for " + gameObjectName);
			return true;
		}
	}
}
