/*
 * Holds one character's progress: level, unlock flag, attribute levels, unlocked moves and
 * equipped moves.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	public int index;
	public int level;
	public bool unlocked;
	public int attackLevel;
	public int defenseLevel;
	public int velocityLevel;
	public Sprite Portraits;
	public GameObject Prefab;
	public bool[] unlockedMoves = new bool[8];
	public bool Earth;
	public bool Good;
	public Sprite PortraitInGame;
	public int equippedPunchMove = -1;
	public int equippedKickMove = -1;

	public Character(int i) {
		index = i;
		level = 0;
	}

	void Awake ()
	{
		// Awake replaces any values set in the Inspector with eight cleared move slots and -1 for
		// both equipped moves.
		unlockedMoves = new bool[8];
		equippedKickMove = -1;
		equippedPunchMove = -1;
	}
}
