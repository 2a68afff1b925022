/*
 * Holds a video-availability image and public ad entry points for UI events; as written, calling
 * them changes no state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class TestAdsManager : MonoBehaviour {
	
	public Image videoAviableImage;


	// Update is called once per frame
	void Update () {
	
	}

	public void ShowVideo () {
	}

	public void ShowVideoHack () {
	}


	public void ShowVideoHack2 () {
	}


	public void ShowBanner () {
	}

	public void HideBanner () {
	}

	public void ShowInterstitial () {
	}

}
