/*
 * On start, limits story and versus character selection to characters at level 3 or higher, then
 * shows the rate-me panel and detaches it to the scene root.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateCharactersAvailable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		updateCharactersAvailable();
		CharacterManager.Instance.showRateMe();
		CharacterManager.Instance.RateMePanel.transform.SetParent(null);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void updateCharactersAvailable(){
		int xmax = 0;
		List<int> fighters = new List<int>();
		// Stores character list indices, not character index fields.
		for (int i = 0;i < CharacterManager.Instance.characters.Count;i++) {
			if(CharacterManager.Instance.characters[i].level >= 3){
				fighters.Add(i);
				xmax++;
			}
		}
		// Both modes get the same list instance, so changing one changes the other.
		UFE.config.storyMode.selectableCharactersInStoryMode = fighters;
		UFE.config.storyMode.selectableCharactersInVersusMode = fighters;
	}
}
