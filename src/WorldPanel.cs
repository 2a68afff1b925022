using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One world of the story map. Its own children: "Name" (Text), "Defeated" (Text), "Lock" and
/// "PlayButton" (GameObjects).
/// </summary>
public class WorldPanel : MonoBehaviour {

	public int enemiesDefeated;
	public int difficultyLevel;
	public bool isLocked;
	public List<Character> enemyCharacters;
	public WorldData worldData;

	/// <summary>
	/// Shows the world's name from the dictionary, the lock or the play button, and the defeats out
	/// of the world's five enemies.
	/// </summary>
	public void Init () {
		transform.FindChild ("Name").GetComponent<Text> ().text = Multilenguaje.Instance.getTraduccion (worldData.worldNameTextReference);
		transform.FindChild ("Defeated").GetComponent<Text> ().text = enemiesDefeated + "/5";
		transform.FindChild ("Lock").gameObject.SetActive (isLocked);
		transform.FindChild ("PlayButton").gameObject.SetActive (!isLocked);
	}
}
