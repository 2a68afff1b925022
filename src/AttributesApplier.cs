/*
 * On each game start, stores both fighters and looks up player 1's attributes, and player 2's in
 * versus mode, using each configured character's age field. It then has an
 * AttributesApplierLoading instance turn them into combat stats and loads combo moves for player
 * 1. The OnGameBegin handler is attached only while this component is enabled.
 */
using UnityEngine;

public class AttributesApplier : MonoBehaviour {
	 
	int[] atkLvl;
	int[] defLvl;
	int[] velLvl;

	int char1Index;
	int char2Index;
	CharacterInfo playerChar1;
	CharacterInfo playerChar2;
	AttributesApplierLoading aal;


	
	void Awake () {
		atkLvl = new int[UFE.config.characters.Length];
		defLvl = new int[UFE.config.characters.Length];
		velLvl = new int[UFE.config.characters.Length];

		atkLvl = PlayerPrefsX.GetIntArray ("ATKlvl");
		defLvl = PlayerPrefsX.GetIntArray ("DEFlvl");
		velLvl = PlayerPrefsX.GetIntArray ("VELlvl");

		aal = new AttributesApplierLoading ();

	}

	void OnEnable()
   	{
		UFE.OnGameBegin += GameBegins;
   	}
    void OnDisable()
   	{
		UFE.OnGameBegin -= GameBegins;
   	}

	 void GameBegins (CharacterInfo player1, CharacterInfo player2, StageOptions stage) {

		playerChar1 = player1;
		playerChar2 = player2;

		// The age field serves as the index passed to CharacterAttributes.OfCharacter.
		char1Index = UFE.config.player1Character.age;
		char2Index = UFE.config.player2Character.age;
		UFE.attributesPlayer1 = CharacterAttributes.OfCharacter (char1Index);
		// In other modes player 2's attributes stay unset here, because AplyAttributes builds them
		// from story progress.
		if (UFE.gameMode.ToString () == "VersusMode") UFE.attributesPlayer2 = CharacterAttributes.OfCharacter (char2Index);
		aal.AplyAttributes ();
		Singleton<ComboMovesManager>.Instance.AplyMovesForCharacterInfo (playerChar1);

	}
}
