using UnityEngine;

public class CheckPlayerPrefs : MonoBehaviour {

	private GameObject temp;
	// Use this for initialization
	void Start () {
		// Only an exact value of 1 grants the reward; clearing it to 0 below stops it being
		// granted again.
		if(PlayerPrefs.GetInt("Rewarded") == 1)
		{
			// The panel is hidden until shown: GameObject.Find skips inactive objects, Transform.Find does not.
			temp = GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)").transform.Find("RewardPanel").gameObject;
			temp.SetActive(true);
			Singleton<DragonSouls>.Instance.dragonSouls += 36;
			PlayerPrefs.SetInt("Rewarded", 0);
		}
	}

	/// <summary>
	/// Only valid after a reward was granted in Start, since temp stays unassigned otherwise.
	/// </summary>
	public void Close()
	{
		temp.SetActive(false);
	}
}
