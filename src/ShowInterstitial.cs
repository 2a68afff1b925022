/*
 * Asks the ads manager to show an available interstitial each time this object is enabled.
 */
using UnityEngine;

public class ShowInterstitial : MonoBehaviour {

	void OnEnable()
	{
		Singleton<FenbeTec.AdsManager>.Instance.ShowAvailableInterstitial ();
	}
}
