/*
 * Rewires player 1's punch and kick inputs to match a character's equipped combos.
 * AplyMovesForCharacterInfo first turns off every combo move in the character's first move set.
 * Then, for punch and kick in turn, it either restores the default engine button or enables the
 * chosen combo and points the input at the combo button. Input entries are looked up by button
 * name in UFE.config.player1_Inputs, and moves by name in the character's attack moves, both by
 * linear scan.
 */
using UnityEngine;

/// <summary>
/// Manages the inputs for the combos
/// </summary>
public class ComboMovesManager : Singleton<ComboMovesManager> {

	public MoveInfo[]		combos;
	public string			punchButtonName;
	public string			kickButtonName;

	public ButtonPress		defaultPunchButton;
	public ButtonPress		defaultKickButton;
	public ButtonPress		comboPunchButton;
	public ButtonPress		comboKickButton;

	/// <summary>
	/// Per-combo flag table indexed like combos; IsKick is its negation, so every index counts as
	/// either a punch or a kick, and an index past its eight entries throws.
	/// </summary>
	private bool[]			isPunch;



	void Awake () {
		isPunch = new bool[] {false,
							  false,
							  true,
							  true,
							  false,
							  true,
							  true,
							  false};
	}

	public bool IsPunch (int comboIndex) {
		return isPunch[comboIndex];
	}

	public bool IsKick (int comboIndex) {
		return !isPunch[comboIndex];
	}

	public static void PrintPlayer1Inputs() {
		foreach(InputReferences input in UFE.config.player1_Inputs) {
			print("Input Name: " + input.inputButtonName + '\n' + "Related Button" + input.engineRelatedButton);
		}
	}

	/// <summary>
	/// Punch is handled before kick because RestorePunchMove disables all combos again; in the
	/// other order, a kick combo enabled first would be switched off. An equipped value of -1 means
	/// no combo in that slot.
	/// </summary>
	public void AplyMovesForCharacterInfo (CharacterInfo characterInfo) {
		Character character = Singleton<CharacterManager>.Instance.FindCharacter (characterInfo.age);
		print("character to aply moves: " + character.name);
	
		DisableAllCombos(characterInfo);
		if (character.equippedPunchMove == -1) {
			RestorePunchMove(characterInfo);
		} else {
			ReplacePunchMoveWithCombo(characterInfo, character.equippedPunchMove);
		}

		if (character.equippedKickMove == -1) {
			RestoreKickMove(characterInfo);
		} else {
			ReplaceKickMoveWithCombo(characterInfo, character.equippedKickMove);
		}
	}

	public void RestoreMovesForCharacterInfo (CharacterInfo characterInfo) {
		DisableAllCombos(characterInfo);
		RestorePunchMove(characterInfo);
		RestoreKickMove(characterInfo);
	}

	/// <summary>
	/// A non-kick index only logs an error; the combo is still enabled and the kick input still
	/// remapped.
	/// </summary>
	private void ReplaceKickMoveWithCombo (CharacterInfo characterInfo, int comboIndex) {
		if (!IsKick (comboIndex)) {
			Debug.LogError("The move aplied is not a kick combo");
		}
		EnableAttackMove(true, combos[comboIndex].moveName, characterInfo);
		FindInputReferences (kickButtonName).engineRelatedButton = comboKickButton;
		
	}

	private void RestoreKickMove (CharacterInfo characterInfo) {
		FindInputReferences (kickButtonName).engineRelatedButton = defaultKickButton;
	}


	private void ReplacePunchMoveWithCombo (CharacterInfo characterInfo, int comboIndex) {
		print("ReplacePunchMoveWithCombo " + comboIndex);

		if (!IsPunch (comboIndex)) {
			Debug.LogError("The move aplied is not a punch combo");
		}

		EnableAttackMove(true, combos[comboIndex].moveName, characterInfo);
		FindInputReferences (punchButtonName).engineRelatedButton = comboPunchButton;

	}

	private void RestorePunchMove (CharacterInfo characterInfo) {
		DisableAllCombos(characterInfo);
		FindInputReferences (punchButtonName).engineRelatedButton = defaultPunchButton;
	}


	private void DisableAllCombos (CharacterInfo characterInfo) {
		foreach (MoveInfo combo in combos) {
			EnableAttackMove(false, combo.moveName, characterInfo);
		}
	}

	/// <summary>
	/// If several entries share the name, the last one wins; with none, an error is logged and null
	/// is returned.
	/// </summary>
	private InputReferences FindInputReferences (string inputButtonName) {
		InputReferences inputReference = null;
		for (int i = 0; i < UFE.config.player1_Inputs.Length; i++) {
			InputReferences inputReferenceToCompare = UFE.config.player1_Inputs[i];
			if (inputReferenceToCompare.inputButtonName == inputButtonName) {
				inputReference = inputReferenceToCompare;
			}
		}

		if (inputReference == null) {
			Debug.LogError("InputReferences not found");
		}

		return inputReference;
	}

	/// <summary>
	/// Sets the onPressExecution flag of the move found by name on every call.
	/// </summary>
	private void EnableAttackMove (bool enable, string moveName, CharacterInfo characterInfo) {
		FindAttackMove(moveName, characterInfo).onPressExecution = enable;
	}

	/// <summary>
	/// Only moves[0] is searched. Duplicate names are logged and the last match is kept; no match
	/// logs and returns null.
	/// </summary>
	private MoveInfo FindAttackMove (string moveName, CharacterInfo characterInfo) {
		MoveInfo attackMove = null;
		foreach (MoveInfo moveInfo in characterInfo.moves[0].attackMoves) {
			if (moveInfo.moveName == moveName) {
				if (attackMove != null) {
					Debug.LogError("Repeated name for move " + moveName);
				}
				attackMove = moveInfo;
			}
		}
		if (attackMove == null) {
			Debug.LogError("Move not found: " + moveName);
		}

		return attackMove;
	}

	/// <summary>
	/// Lists every move name with its set and move index, one per line, in a single print.
	/// </summary>
	public void PrintMoves (MoveSetData[] moveSetData) {
		string s = string.Empty;
		for(int i = 0; i < moveSetData.Length; i++) {
			for(int j = 0; j < moveSetData[i].attackMoves.Length; j++) {
				s += "Set: "
					+ i
					+ " attackMove: "
					+ j
					+ " "
					+ moveSetData[i].attackMoves[j].moveName
					+ '\n';
			}
		}
		bool s1 = moveSetData[0].attackMoves[0].onPressExecution;
		print (s);
	}
}
