// Stand-in for Simple IAP System (SIS): DBManager, the local purchase database, kept in PlayerPrefs.
// Nothing is bought with money: a flag is set only by code that calls SetToPurchased.
using UnityEngine;

namespace SIS
{
	public static class DBManager
	{
		const string prefix = "SIS_purchased_";

		public static bool isPurchased(string id)
		{
			return PlayerPrefs.GetInt(prefix + id) > 0;
		}

		public static void SetToPurchased(string id)
		{
			PlayerPrefs.SetInt(prefix + id, 1);
		}

		public static void RemovePurchased(string id)
		{
			PlayerPrefs.DeleteKey(prefix + id);
		}
	}
}
