/*
 * Deletes FirstLoad once, guarded by IsKilled. Then, if FIRST_RUN exists without FirstLoad or
 * Rewarded, it removes FIRST_RUN and sets Rewarded, so that step also happens only once.
 */
using UnityEngine;

public class KillFirstLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("IsKilled", 0) == 0)
        {
            PlayerPrefs.DeleteKey("FirstLoad");
            PlayerPrefs.SetInt("IsKilled", 1);
        }
        if (!PlayerPrefs.HasKey("Rewarded") && PlayerPrefs.HasKey("FIRST_RUN") && !PlayerPrefs.HasKey("FirstLoad"))
        {
            PlayerPrefs.DeleteKey("FirstLoad");
            PlayerPrefs.DeleteKey("FIRST_RUN");
            PlayerPrefs.SetInt("Rewarded", 1);
        }
	}
}
