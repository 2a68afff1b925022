/*
 * Turns the two players' attribute levels into combat stats. Life points come from a fighter's own
 * defense minus the enemy's attack, and movement speeds and jump distance come from velocity. In
 * versus mode both attribute sets come from UFE. Otherwise player 2's levels are built from story
 * progress. When both players share one CharacterInfo, player 2 first gets its own copy so stat
 * changes to one fighter do not alter the other.
 */
using UnityEngine;

public class AttributesApplierLoading : MonoBehaviour {

	BattleGUI battleGUI;
	
	public void AplyAttributes () {
		if (UFE.GetPlayer1() == UFE.GetPlayer2()) {
			print ("same character info");

			CharacterInfo characterCopy = Instantiate(UFE.config.player2Character);
			UFE.config.player2Character = characterCopy;
		}

		// If is a versus mode apply the attributes, if is Story mode, apply attributes based on the story progress
		if (UFE.gameMode.ToString () == "VersusMode") {
			print ("VersusMode");
			AplyCombatPropertiesForPlayer (2, UFE.attributesPlayer2, UFE.attributesPlayer1);
			AplyCombatPropertiesForPlayer (1, UFE.attributesPlayer1, UFE.attributesPlayer2);

		} else {
			print ("no VersusMode");
			CharacterAttributes storyAttributes = new CharacterAttributes ();
			// Progress counts five per completed world plus defeats in the current world, so 2
			// worlds and 3 defeats give 13.
			storyAttributes.SetLevelsForStoryProgress (UFE.completedWorlds*5 + UFE.defeatedCharactersInCurrentWorld);

			UFE.attributesPlayer2 = storyAttributes;

			AplyCombatPropertiesForPlayer (2, UFE.attributesPlayer2, UFE.attributesPlayer1);
			AplyCombatPropertiesForPlayer (1, UFE.attributesPlayer1, UFE.attributesPlayer2);
		}

		// Adjust combat difficulty with cheats
		if (Cheats.easyCombats) {

			// This runs after the stats are applied, so it overrides player 2's computed life.
			UFE.GetPlayer2 ().lifePoints = 1;
		}
	}


	void AplyCombatPropertiesForPlayer (int player, CharacterAttributes playerCharacterAttributes, CharacterAttributes enemyCharacterAttributes) {
		print (playerCharacterAttributes.ToString ());
		print (enemyCharacterAttributes.ToString ());
		CharacterInfo character = null;

		if(player == 1){
			character = UFE.GetPlayer1();
		}else{
			character = UFE.GetPlayer2();
		}

		// For example, defense 2 against enemy attack 3 gives 1000 + 400 - 450 = 950. A result of
		// zero or less is raised to 1.
		character.lifePoints = 1000 + playerCharacterAttributes.defenseLevel*200;
		character.lifePoints -= enemyCharacterAttributes.attackLevel*150;

		if(character.lifePoints <= 0){
			character.lifePoints = 1;
		}

		// Velocity 3 gives forward 17, back 15 and jump distance 14.5.
		character.physics.moveForwardSpeed = 11 + playerCharacterAttributes.velocityLevel *2;
		character.physics.moveBackSpeed = 9 + playerCharacterAttributes.velocityLevel *2;
		character.physics.jumpDistance = 10 + playerCharacterAttributes.velocityLevel *1.5f;


	}	
}
