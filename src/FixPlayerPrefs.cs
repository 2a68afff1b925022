/*
 * In Awake, loads this Character's level from the PlayerPrefs key CHAMPION_LEVEL_ plus its index,
 * if that key exists and the index is within the configured characters.
 */
using UnityEngine;

public class FixPlayerPrefs : MonoBehaviour {

    private Character cha;
    private int i;
	// Use this for initialization
	void Awake () {
        print("fix player prefs Awake");
        cha = GetComponent<Character>();
        for (int i = 0; i < UFE.config.characters.Length; i++)
        {
            if (PlayerPrefs.HasKey("CHAMPION_LEVEL_" + i) && cha.index == i)
                cha.level = PlayerPrefs.GetInt("CHAMPION_LEVEL_" + i);
        }
	}
}
