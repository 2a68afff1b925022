/*
 * Listens for UFE's round-end event from Start until the object is destroyed, and keeps a busy
 * flag. The first round end sets the flag and starts a coroutine that clears it 30 seconds later,
 * so any round end inside that window is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddSoulstones : MonoBehaviour {

	bool isWorking = false;

	/// <summary>
	/// 100, 300, 500
	/// </summary>
	public readonly int[] ArcadeGoldPrizes= new int[3]{100, 300, 500};
	/// <summary>
	/// 2, 4, 5
	/// </summary>
	public readonly int[] ArcadeXPPrizes = new int[3]{2, 4, 5};
	/// <summary>
	/// 1, 1, 1
	/// </summary>
	public readonly int[] ArcadePlutoniumPrizes = new int[3]{1, 1, 1};
	string key_time_round_won = "key_round_won_time";
	// Use this for initialization
	void Start () {
		UFE.OnRoundEnds += OnRoundEnds;
	}

	void OnDestroy () {
		UFE.OnRoundEnds -= OnRoundEnds;
	}

	IEnumerator WaitToNextEnd(){
		yield return new WaitForSeconds (30.0f);
		isWorking = false;
	}

	void OnRoundEnds (CharacterInfo winner, CharacterInfo loser) 
	{
		if (!isWorking) {
			isWorking = true;
			StartCoroutine(WaitToNextEnd());
		}
	}
}
