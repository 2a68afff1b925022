/*
 * Button hook that asks the identity services manager to show achievements.
 */
using UnityEngine;
using FenbeTec;

public class GoToAchievementsUI : MonoBehaviour {

	public void OpenAchievementsGUI()
	{
		IdentityServicesManager.Instance.ShowAchievements();
	}
}
