// Stand-in for Simple IAP System (SIS): IAPManager with the product list a scene sets (ids and virtual prices),
// IAPObject/IAPCurrency, and the IAPItem shop component. No store is contacted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
	public class IAPManager : MonoBehaviour
	{
		public static IAPManager instance;
		public List<IAPObject> products = new List<IAPObject>();

		void Awake()
		{
			instance = this;
		}

		public static IAPObject GetIAPObject(string id)
		{
			if (instance == null) return null;
			return instance.products.Find(p => p.id == id);
		}
	}

	[Serializable]
	public class IAPObject
	{
		public string id;
		public List<IAPCurrency> virtualPrice = new List<IAPCurrency>();
	}

	[Serializable]
	public class IAPCurrency
	{
		public string name;
		public int amount;
	}

	public class IAPItem : MonoBehaviour
	{
		public string productId;
	}
}
